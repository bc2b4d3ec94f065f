using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// FieldReference
    /// </summary>
    [DataContract(Name = "FieldReference")]
    public partial class FieldReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldReference" /> class.
        /// </summary>
        public FieldReference()
        {
            this.Type = "FieldReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldReference" /> class.
        /// </summary>
        public FieldReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "FieldReference";
            this.CommonItemId = commonItemId;
        }
    }
}
