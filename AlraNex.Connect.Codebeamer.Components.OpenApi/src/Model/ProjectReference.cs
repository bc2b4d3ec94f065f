using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ProjectReference
    /// </summary>
    [DataContract(Name = "ProjectReference")]
    public partial class ProjectReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectReference" /> class.
        /// </summary>
        public ProjectReference()
        {
            this.Type = "ProjectReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectReference" /> class.
        /// </summary>
        public ProjectReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "ProjectReference";
            this.CommonItemId = commonItemId;
        }
    }
}
