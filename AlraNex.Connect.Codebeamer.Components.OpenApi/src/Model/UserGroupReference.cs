using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UserGroupReference
    /// </summary>
    [DataContract(Name = "UserGroupReference")]
    public partial class UserGroupReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserGroupReference" /> class.
        /// </summary>
        public UserGroupReference()
        {
            this.Type = "UserGroupReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserGroupReference" /> class.
        /// </summary>
        public UserGroupReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "UserGroupReference";
            this.CommonItemId = commonItemId;
        }
    }
}
