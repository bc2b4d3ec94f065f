using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// RoleReference
    /// </summary>
    [DataContract(Name = "RoleReference")]
    public partial class RoleReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoleReference" /> class.
        /// </summary>
        public RoleReference()
        {
            this.Type = "RoleReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoleReference" /> class.
        /// </summary>
        public RoleReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "RoleReference";
            this.CommonItemId = commonItemId;
        }
    }
}
