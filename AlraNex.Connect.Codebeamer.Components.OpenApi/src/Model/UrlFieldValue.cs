using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UrlFieldValue
    /// </summary>
    [DataContract(Name = "UrlFieldValue")]
    public partial class UrlFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UrlFieldValue" /> class.
        /// </summary>
        public UrlFieldValue()
        {
            this.Type = "UrlFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UrlFieldValue" /> class.
        /// </summary>
        public UrlFieldValue(string value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "UrlFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
    }
}
