/*
 * Describes one grid column for the JSON grid settings: its name and a sort direction.
 */
namespace TestMvcMySqlProject.ApplicationServices.Controls.ControlProperties
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ColumnProperties
    {
        private string _NameField;
        [Newtonsoft.Json.JsonProperty("Name")]
        public string Name
        {
            get
            {
                return this._NameField;
            }
            set
            {
                this._NameField = value;
            }
        }

        /// <summary>
        /// Getter-only and constant, so every serialized column reports "Asc" and deserialization
        /// cannot change it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SortDirection")]
        public string SortDirection
        {
            get
            {
                return "Asc";
            }
        }

    }
}
