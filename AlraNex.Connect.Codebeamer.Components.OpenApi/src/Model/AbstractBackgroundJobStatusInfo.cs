using Newtonsoft.Json;
using System;
using JsonSubTypes;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// AbstractBackgroundJobStatusInfo
    /// </summary>
    [DataContract(Name = "AbstractBackgroundJobStatusInfo")]
    [JsonConverter(typeof(JsonSubtypes), "Type")]
    [JsonSubtypes.KnownSubType(typeof(DefaultBackgroundJobStatusInfo), "DefaultBackgroundJobStatusInfo")]
    [JsonSubtypes.KnownSubType(typeof(DependencyFinderJobStatusInfo), "DependencyFinderJobStatusInfo")]
    public class AbstractBackgroundJobStatusInfo : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractBackgroundJobStatusInfo" /> class.
        /// </summary>
        /// <param name="progressPercentage">progressPercentage.</param>
        /// <param name="stepInProgress">stepInProgress.</param>
        /// <param name="type">type.</param>
        public AbstractBackgroundJobStatusInfo(int progressPercentage = default(int), string stepInProgress = default(string), string type = default(string))
        {
            // Every parameter is optional, so a parameterless call gives 0, null and null. These
            // values are left out of JSON because EmitDefaultValue is false.
            this.ProgressPercentage = progressPercentage;
            this.StepInProgress = stepInProgress;
            // Type selects the subtype when JSON is read: "DefaultBackgroundJobStatusInfo" and
            // "DependencyFinderJobStatusInfo" map to their classes, and any other value is read as
            // this base class.
            this.Type = type;
        }

        /// <summary>
        /// Gets or Sets ProgressPercentage
        /// </summary>
        [DataMember(Name = "progressPercentage", EmitDefaultValue = false)]
        public int ProgressPercentage { get; set; }

        /// <summary>
        /// Gets or Sets StepInProgress
        /// </summary>
        [DataMember(Name = "stepInProgress", EmitDefaultValue = false)]
        public string StepInProgress { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class AbstractBackgroundJobStatusInfo {\n");
            sb.Append("  ProgressPercentage: ").Append(this.ProgressPercentage).Append("\n");
            sb.Append("  StepInProgress: ").Append(this.StepInProgress).Append("\n");
            sb.Append("  Type: ").Append(this.Type).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The object is serialized through the JsonSubtypes converter on this class. Type
            // should hold the subtype name so the JSON can be read back as the same subtype.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Explicit implementation, so callers must go through IValidatableObject. Subtypes are
            // expected to call BaseValidate to include these checks.
            return this.BaseValidate(validationContext);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        protected IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> BaseValidate(ValidationContext validationContext)
        {
            // This class has no checks of its own, so it always yields no results.
            yield break;
        }

    }
}
