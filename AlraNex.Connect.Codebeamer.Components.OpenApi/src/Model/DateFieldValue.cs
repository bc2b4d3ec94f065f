using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DateFieldValue
    /// </summary>
    [DataContract(Name = "DateFieldValue")]
    public partial class DateFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateFieldValue" /> class.
        /// </summary>
        public DateFieldValue()
        {
            this.Type = "DateFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateFieldValue" /> class.
        /// </summary>
        public DateFieldValue(DateTime? value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "DateFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public DateTime? Value { get; set; }
    }
}
