using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// NotSupportedFieldValue
    /// </summary>
    [DataContract(Name = "NotSupportedFieldValue")]
    public partial class NotSupportedFieldValue : AbstractFieldValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedFieldValue" /> class.
        /// </summary>
        public NotSupportedFieldValue()
        {
            this.Type = "NotSupportedFieldValue";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotSupportedFieldValue" /> class.
        /// </summary>
        public NotSupportedFieldValue(int fieldId = default, string name = default, string type = default)
        {
            this.FieldId = fieldId;
            this.Name = name;
            this.Type = type ?? "NotSupportedFieldValue";
        }
    }
}
