using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TableFieldValue
    /// </summary>
    [DataContract(Name = "TableFieldValue")]
    public partial class TableFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TableFieldValue" /> class.
        /// </summary>
        public TableFieldValue()
        {
            this.Type = "TableFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFieldValue" /> class.
        /// </summary>
        public TableFieldValue(List<List<AbstractFieldValue>> values = default, int fieldId = default, string name = default, string type = default)
        {
            this.Values = values;
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "TableFieldValue";
        }

        /// <summary>
        /// Gets or Sets Values
        /// </summary>
        [DataMember(Name = "values", EmitDefaultValue = false)]
        public List<List<AbstractFieldValue>> Values { get; set; }
    }
}
