using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ChoiceFieldValue
    /// </summary>
    [DataContract(Name = "ChoiceFieldValue")]
    public partial class ChoiceFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceFieldValue" /> class.
        /// </summary>
        public ChoiceFieldValue()
        {
            this.Type = "ChoiceFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceFieldValue" /> class.
        /// </summary>
        public ChoiceFieldValue(List<AbstractReference> values = default, int fieldId = default, string name = default, string type = default)
        {
            this.Values = values;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "ChoiceFieldValue";
        }

        /// <summary>
        /// Gets or Sets Values
        /// </summary>
        [DataMember(Name = "values", EmitDefaultValue = false)]
        public List<AbstractReference> Values { get; set; }
    }
}
