using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ChoiceOptionReference
    /// </summary>
    [DataContract(Name = "ChoiceOptionReference")]
    public partial class ChoiceOptionReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceOptionReference" /> class.
        /// </summary>
        public ChoiceOptionReference()
        {
            this.Type = "ChoiceOptionReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceOptionReference" /> class.
        /// </summary>
        public ChoiceOptionReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "ChoiceOptionReference";
            this.CommonItemId = commonItemId;
        }

        /// <summary>
        /// Gets or Sets Label
        /// </summary>
        [DataMember(Name = "label", EmitDefaultValue = false)]
        public string Label { get; set; }
    }
}
