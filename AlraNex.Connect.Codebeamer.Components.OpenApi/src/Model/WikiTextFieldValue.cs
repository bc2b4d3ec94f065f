using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WikiTextFieldValue
    /// </summary>
    [DataContract(Name = "WikiTextFieldValue")]
    public partial class WikiTextFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WikiTextFieldValue" /> class.
        /// </summary>
        public WikiTextFieldValue()
        {
            this.Type = "WikiTextFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WikiTextFieldValue" /> class.
        /// </summary>
        public WikiTextFieldValue(string value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "WikiTextFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
    }
}
