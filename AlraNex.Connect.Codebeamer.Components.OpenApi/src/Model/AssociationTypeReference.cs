using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// AssociationTypeReference
    /// </summary>
    [DataContract(Name = "AssociationTypeReference")]
    public partial class AssociationTypeReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationTypeReference" /> class.
        /// </summary>
        public AssociationTypeReference()
        {
            this.Type = "AssociationTypeReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationTypeReference" /> class.
        /// </summary>
        public AssociationTypeReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "AssociationTypeReference";
            this.CommonItemId = commonItemId;
        }
    }
}
