using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DecimalFieldValue
    /// </summary>
    [DataContract(Name = "DecimalFieldValue")]
    public partial class DecimalFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DecimalFieldValue" /> class.
        /// </summary>
        public DecimalFieldValue()
        {
            this.Type = "DecimalFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DecimalFieldValue" /> class.
        /// </summary>
        public DecimalFieldValue(double? value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "DecimalFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public double? Value { get; set; }
    }
}
