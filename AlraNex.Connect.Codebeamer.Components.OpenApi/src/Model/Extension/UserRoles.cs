using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Extension
{
    /// <summary>
    /// UserRoles
    /// </summary>
    [DataContract(Name = "UserRoles")]
    public partial class UserRoles
    {
        /// <summary>
        /// Gets or Sets Roles
        /// </summary>
        [DataMember(Name = "roles", EmitDefaultValue = false)]
        public List<RoleReference> Roles { get; set; }
    }
}
