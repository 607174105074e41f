/*
 * Entity for one user row, serialized with opt-in Json.NET rules so that only members marked
 * JsonProperty are written.
 */
using Newtonsoft.Json;
using System;

namespace TestMvcMySqlProject
{
    [JsonObject(MemberSerialization.OptIn)]
    public class hcuser
    {
        [JsonProperty]
        public long Id { get; set; }
        [JsonProperty]
        public string Name { get; set; }
        [JsonProperty]
        public string Password { get; set; }
        [JsonProperty]
        public Nullable<byte> TypeId { get; set; }
        [JsonProperty]
        public string Email { get; set; }
        [JsonProperty]
        public string Gender { get; set; }
        [JsonProperty]
        public Nullable<sbyte> Age { get; set; }

        /// <summary>
        /// Serialized with the user so that the type's data goes out with it. The type side ignores
        /// its user collection, which keeps the output from looping back.
        /// </summary>
        [JsonProperty]
        public virtual hcusertype hcusertype { get; set; }
    }
}
