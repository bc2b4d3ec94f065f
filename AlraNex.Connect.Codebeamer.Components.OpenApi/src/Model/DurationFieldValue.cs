using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DurationFieldValue
    /// </summary>
    [DataContract(Name = "DurationFieldValue")]
    public partial class DurationFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DurationFieldValue" /> class.
        /// </summary>
        public DurationFieldValue()
        {
            this.Type = "DurationFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DurationFieldValue" /> class.
        /// </summary>
        public DurationFieldValue(long? value = default, int fieldId = default, string name = default, string type = default)
        {
            this.Value = value;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "DurationFieldValue";
        }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public long? Value { get; set; }
    }
}
