using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UpdateTrackerItemField
    /// </summary>
    [DataContract(Name = "UpdateTrackerItemField")]
    public partial class UpdateTrackerItemField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTrackerItemField" /> class.
        /// </summary>
        public UpdateTrackerItemField()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTrackerItemField" /> class.
        /// </summary>
        public UpdateTrackerItemField(List<AbstractFieldValue> fieldValues = default, List<AbstractFieldValue> tableValues = default)
        {
            this.FieldValues = fieldValues;
            this.TableValues = tableValues;
        }

        /// <summary>
        /// Gets or Sets FieldValues
        /// </summary>
        [DataMember(Name = "fieldValues", EmitDefaultValue = false)]
        public List<AbstractFieldValue> FieldValues { get; set; }

        /// <summary>
        /// Gets or Sets TableValues
        /// </summary>
        [DataMember(Name = "tableValues", EmitDefaultValue = false)]
        public List<AbstractFieldValue> TableValues { get; set; }
    }
}
