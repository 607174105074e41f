/*
 * Describes a grid for JSON output as a column count plus a list of column descriptors; the user
 * controller fills both from the names UserServiceBO.GetUserColumns returns.
 */
using System.Collections.Generic;
using TestMvcMySqlProject.ApplicationServices.Controls.ControlProperties;

namespace TestMvcMySqlProject.ApplicationServices.Controls.Grid
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class GridProperties
    {
        #region Private Properties

        private int _NoOfColumns;
        private List<ColumnProperties> _Columns;

        #endregion

        #region Public Properties

        /// <summary>
        /// Serialized as "Count"; it is stored separately, so nothing here keeps it equal to
        /// Columns.Count when either is set alone.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Count")]
        public int NoOfColumns
        {
            get
            {
                return this._NoOfColumns;
            }
            set
            {
                this._NoOfColumns = value;
            }
        }

        [Newtonsoft.Json.JsonProperty("Columns")]
        public List<ColumnProperties> Columns
        {
            get
            {
                return this._Columns;
            }
            set
            {
                this._Columns = value;
            }
        }
        #endregion
    }
}
