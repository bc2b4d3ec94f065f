using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// BoolFieldValue
    /// </summary>
    [DataContract(Name = "BoolFieldValue")]
    public partial class BoolFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoolFieldValue" /> class.
        /// </summary>
        public BoolFieldValue()
        {
            this.Type = "BoolFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoolFieldValue" /> class.
        /// </summary>
        public BoolFieldValue(bool? value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "BoolFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public bool? Value { get; set; }
    }
}
