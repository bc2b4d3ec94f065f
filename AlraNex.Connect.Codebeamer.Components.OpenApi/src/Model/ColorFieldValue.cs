using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ColorFieldValue
    /// </summary>
    [DataContract(Name = "ColorFieldValue")]
    public partial class ColorFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorFieldValue" /> class.
        /// </summary>
        public ColorFieldValue()
        {
            this.Type = "ColorFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorFieldValue" /> class.
        /// </summary>
        public ColorFieldValue(string value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "ColorFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
    }
}
