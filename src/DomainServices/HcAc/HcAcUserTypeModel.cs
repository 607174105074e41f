/*
 * Holds one hcusertype record with a Success flag and Message text, serialized by Newtonsoft with
 * only the JsonProperty-marked properties included.
 */
using System.Web;

using TestMvcMySqlProject.DomainServices.DomainHelper;
using Newtonsoft.Json;

namespace TestMvcMySqlProject.DomainServices.HcAc
{
    /// <summary>
    /// Opt-in serialization keeps the private backing fields out of the JSON output.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class HcAcUserTypeModel
    {

        private hcusertype _HcAcUserType;

        [Newtonsoft.Json.JsonProperty()]
        public hcusertype HcAcUserType
        {
            get { return _HcAcUserType; }
            set { _HcAcUserType = value; }
        }

        private bool _Success;

        [Newtonsoft.Json.JsonProperty()]
        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        private string _Message;

        [Newtonsoft.Json.JsonProperty()]
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

    }
}
