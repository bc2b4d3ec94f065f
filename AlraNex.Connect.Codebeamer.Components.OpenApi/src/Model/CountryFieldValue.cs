using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// CountryFieldValue
    /// </summary>
    [DataContract(Name = "CountryFieldValue")]
    public partial class CountryFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CountryFieldValue" /> class.
        /// </summary>
        public CountryFieldValue()
        {
            this.Type = "CountryFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CountryFieldValue" /> class.
        /// </summary>
        public CountryFieldValue(List<string> values = default, int fieldId = default, string name = default, string type = default)
        {
            this.Values = values;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "CountryFieldValue";
        }

        /// <summary>
        /// Gets or Sets Values
        /// </summary>
        [DataMember(Name = "values", EmitDefaultValue = false)]
        public List<string> Values { get; set; }
    }
}
