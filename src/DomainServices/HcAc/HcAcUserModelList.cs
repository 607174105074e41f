/*
 * Wraps a list of hcuser records with a Success flag and Message text; the user service fills it,
 * and the controller renders it or serializes it as JSON.
 */
using System.Collections.Generic;
using System.Web;

using TestMvcMySqlProject.DomainServices.DomainHelper;
using Newtonsoft.Json;

namespace TestMvcMySqlProject.DomainServices.HcAc
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class HcAcUserModelList
    {
        /// <summary>
        /// Stays null until the service assigns it, so a failed load serializes HcAcUserList as
        /// null rather than as an empty array.
        /// </summary>
        private List<hcuser> _HcAcUserList;

        [Newtonsoft.Json.JsonProperty()]
        public List<hcuser> HcAcUserList
        {
            get { return _HcAcUserList; }
            set { _HcAcUserList = value; }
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
