/*
 * Carries one hcuser record together with a Success flag and a Message text, which the user
 * controller fills and returns as JSON for single-user operations.
 */
using System.Web;

using TestMvcMySqlProject.DomainServices.DomainHelper;
using Newtonsoft.Json;

namespace TestMvcMySqlProject.DomainServices.HcAc
{
    /// <summary>
    /// OptIn means only members marked JsonProperty are serialized, so the private backing fields
    /// stay out of the JSON.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class HcAcUserModel
    {
        private hcuser _HcAcUser;

        [Newtonsoft.Json.JsonProperty()]
        public hcuser HcAcUser
        {
            get { return _HcAcUser; }
            set { _HcAcUser = value; }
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
