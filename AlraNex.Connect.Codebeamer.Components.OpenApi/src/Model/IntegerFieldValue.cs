using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// IntegerFieldValue
    /// </summary>
    [DataContract(Name = "IntegerFieldValue")]
    public partial class IntegerFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerFieldValue" /> class.
        /// </summary>
        public IntegerFieldValue()
        {
            this.Type = "IntegerFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerFieldValue" /> class.
        /// </summary>
        public IntegerFieldValue(int? value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "IntegerFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public int? Value { get; set; }
    }
}
