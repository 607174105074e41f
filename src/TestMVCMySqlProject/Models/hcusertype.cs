/*
 * Entity for a user type, which users reference through TypeId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TestMvcMySqlProject
{
    [JsonObject(MemberSerialization.OptIn)]
    public class hcusertype
    {
        public hcusertype()
        {
            this.hcusers = new HashSet<hcuser>();
        }
    
        [JsonProperty]
        public byte Id { get; set; }
        [JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// Ignored in JSON to avoid a user-to-type-to-users cycle. The constructor starts it as an
        /// empty set, so it is never null on new instances.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<hcuser> hcusers { get; set; }
    }
}
