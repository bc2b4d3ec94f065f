using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UserReference
    /// </summary>
    [DataContract(Name = "UserReference")]
    public partial class UserReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserReference" /> class.
        /// </summary>
        public UserReference()
        {
            this.Type = "UserReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserReference" /> class.
        /// </summary>
        public UserReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "UserReference";
            this.CommonItemId = commonItemId;
        }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }
    }
}
