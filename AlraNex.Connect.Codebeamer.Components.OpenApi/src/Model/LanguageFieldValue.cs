using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// LanguageFieldValue
    /// </summary>
    [DataContract(Name = "LanguageFieldValue")]
    public partial class LanguageFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageFieldValue" /> class.
        /// </summary>
        public LanguageFieldValue()
        {
            this.Type = "LanguageFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageFieldValue" /> class.
        /// </summary>
        public LanguageFieldValue(List<string> values = default, int fieldId = default, string name = default, string type = default)
        {
            this.Values = values;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "LanguageFieldValue";
        }

        /// <summary>
        /// Gets or Sets Values
        /// </summary>
        [DataMember(Name = "values", EmitDefaultValue = false)]
        public List<string> Values { get; set; }
    }
}
