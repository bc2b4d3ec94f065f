using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// RepositoryReference
    /// </summary>
    [DataContract(Name = "RepositoryReference")]
    public partial class RepositoryReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryReference" /> class.
        /// </summary>
        public RepositoryReference()
        {
            this.Type = "RepositoryReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryReference" /> class.
        /// </summary>
        public RepositoryReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "RepositoryReference";
            this.CommonItemId = commonItemId;
        }
    }
}
