using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// LockInfo
    /// </summary>
    [DataContract(Name = "LockInfo")]
    public partial class LockInfo
    {
        /// <summary>
        /// Gets or Sets User
        /// </summary>
        [DataMember(Name = "user", EmitDefaultValue = false)]
        public UserReference User { get; set; }

        /// <summary>
        /// Gets or Sets ExpiresAt
        /// </summary>
        [DataMember(Name = "expiresAt", EmitDefaultValue = false)]
        public DateTime? ExpiresAt { get; set; }

        /// <summary>
        /// Gets or Sets Hard
        /// </summary>
        [DataMember(Name = "hard", EmitDefaultValue = true)]
        public bool Hard { get; set; }
    }
}
