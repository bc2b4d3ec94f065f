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
    /// AbstractField
    /// </summary>
    [DataContract(Name = "AbstractField")]
    [JsonConverter(typeof(JsonSubtypes), "Type")]
    [JsonSubtypes.KnownSubType(typeof(ArtifactReferenceField), "ArtifactReferenceField")]
    [JsonSubtypes.KnownSubType(typeof(BoolField), "BoolField")]
    [JsonSubtypes.KnownSubType(typeof(ColorField), "ColorField")]
    [JsonSubtypes.KnownSubType(typeof(CountryField), "CountryField")]
    [JsonSubtypes.KnownSubType(typeof(DateField), "DateField")]
    [JsonSubtypes.KnownSubType(typeof(DecimalField), "DecimalField")]
    [JsonSubtypes.KnownSubType(typeof(DurationField), "DurationField")]
    [JsonSubtypes.KnownSubType(typeof(IntegerField), "IntegerField")]
    [JsonSubtypes.KnownSubType(typeof(LanguageField), "LanguageField")]
    [JsonSubtypes.KnownSubType(typeof(MemberField), "MemberField")]
    [JsonSubtypes.KnownSubType(typeof(OptionChoiceField), "OptionChoiceField")]
    [JsonSubtypes.KnownSubType(typeof(ProjectChoiceField), "ProjectChoiceField")]
    [JsonSubtypes.KnownSubType(typeof(ReferenceField), "ReferenceField")]
    [JsonSubtypes.KnownSubType(typeof(RepositoryChoiceField), "RepositoryChoiceField")]
    [JsonSubtypes.KnownSubType(typeof(ReviewMemberReferenceField), "ReviewMemberReferenceField")]
    [JsonSubtypes.KnownSubType(typeof(TableField), "TableField")]
    [JsonSubtypes.KnownSubType(typeof(TextField), "TextField")]
    [JsonSubtypes.KnownSubType(typeof(TrackerChoiceField), "TrackerChoiceField")]
    [JsonSubtypes.KnownSubType(typeof(TrackerItemChoiceField), "TrackerItemChoiceField")]
    [JsonSubtypes.KnownSubType(typeof(UrlField), "UrlField")]
    [JsonSubtypes.KnownSubType(typeof(UserChoiceField), "UserChoiceField")]
    [JsonSubtypes.KnownSubType(typeof(WikiTextField), "WikiTextField")]
    public class AbstractField : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractField" /> class.
        /// </summary>
        /// <param name="description">description.</param>
        /// <param name="formula">formula.</param>
        /// <param name="hidden">hidden (default to false).</param>
        /// <param name="hideIfDependencyFormula">hideIfDependencyFormula.</param>
        /// <param name="id">id.</param>
        /// <param name="legacyRestName">legacyRestName.</param>
        /// <param name="mandatoryIfDependencyFormula">mandatoryIfDependencyFormula.</param>
        /// <param name="mandatoryInStatuses">mandatoryInStatuses.</param>
        /// <param name="name">name.</param>
        /// <param name="sharedFields">sharedFields.</param>
        /// <param name="title">title.</param>
        /// <param name="trackerItemField">trackerItemField.</param>
        /// <param name="type">type.</param>
        /// <param name="valueModel">valueModel.</param>
        public AbstractField(string description = default(string), string formula = default(string), bool hidden = default(bool), string hideIfDependencyFormula = default(string), int id = default(int), string legacyRestName = default(string), string mandatoryIfDependencyFormula = default(string), List<ChoiceOptionReference> mandatoryInStatuses = default(List<ChoiceOptionReference>), string name = default(string), List<SharedFieldReference> sharedFields = default(List<SharedFieldReference>), string title = default(string), string trackerItemField = default(string), string type = default(string), string valueModel = default(string))
        {
            // Unlike the other defaults, Hidden is written even when false, because its
            // EmitDefaultValue is true.
            this.Description = description;
            this.Formula = formula;
            this.Hidden = hidden;
            this.HideIfDependencyFormula = hideIfDependencyFormula;
            // Id 0 is left out of the JSON, so it cannot be told apart from an unset Id.
            this.Id = id;
            this.LegacyRestName = legacyRestName;
            this.MandatoryIfDependencyFormula = mandatoryIfDependencyFormula;
            // The caller's lists are stored by reference, not copied, so later changes by the
            // caller show through this object.
            this.MandatoryInStatuses = mandatoryInStatuses;
            this.Name = name;
            this.SharedFields = sharedFields;
            this.Title = title;
            this.TrackerItemField = trackerItemField;
            // Type holds the name of a listed subtype, such as "TextField", and JsonSubtypes reads
            // the matching class from it. An unlisted value is read as a plain AbstractField, and
            // JSON from such an instance is not read back as any subtype.
            this.Type = type;
            this.ValueModel = valueModel;
        }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets Formula
        /// </summary>
        [DataMember(Name = "formula", EmitDefaultValue = false)]
        public string Formula { get; set; }

        /// <summary>
        /// Gets or Sets Hidden
        /// </summary>
        [DataMember(Name = "hidden", EmitDefaultValue = true)]
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets or Sets HideIfDependencyFormula
        /// </summary>
        [DataMember(Name = "hideIfDependencyFormula", EmitDefaultValue = false)]
        public string HideIfDependencyFormula { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets LegacyRestName
        /// </summary>
        [DataMember(Name = "legacyRestName", EmitDefaultValue = false)]
        public string LegacyRestName { get; set; }

        /// <summary>
        /// Gets or Sets MandatoryIfDependencyFormula
        /// </summary>
        [DataMember(Name = "mandatoryIfDependencyFormula", EmitDefaultValue = false)]
        public string MandatoryIfDependencyFormula { get; set; }

        /// <summary>
        /// Gets or Sets MandatoryInStatuses
        /// </summary>
        [DataMember(Name = "mandatoryInStatuses", EmitDefaultValue = false)]
        public List<ChoiceOptionReference> MandatoryInStatuses { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets SharedFields
        /// </summary>
        [DataMember(Name = "sharedFields", EmitDefaultValue = false)]
        public List<SharedFieldReference> SharedFields { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name = "title", EmitDefaultValue = false)]
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets TrackerItemField
        /// </summary>
        [DataMember(Name = "trackerItemField", EmitDefaultValue = false)]
        public string TrackerItemField { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets ValueModel
        /// </summary>
        [DataMember(Name = "valueModel", EmitDefaultValue = false)]
        public string ValueModel { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class AbstractField {\n");
            sb.Append("  Description: ").Append(this.Description).Append("\n");
            sb.Append("  Formula: ").Append(this.Formula).Append("\n");
            sb.Append("  Hidden: ").Append(this.Hidden).Append("\n");
            sb.Append("  HideIfDependencyFormula: ").Append(this.HideIfDependencyFormula).Append("\n");
            sb.Append("  Id: ").Append(this.Id).Append("\n");
            sb.Append("  LegacyRestName: ").Append(this.LegacyRestName).Append("\n");
            sb.Append("  MandatoryIfDependencyFormula: ").Append(this.MandatoryIfDependencyFormula).Append("\n");
            // The lists are appended through their ToString, which gives the list type name and
            // not the items.
            sb.Append("  MandatoryInStatuses: ").Append(this.MandatoryInStatuses).Append("\n");
            sb.Append("  Name: ").Append(this.Name).Append("\n");
            sb.Append("  SharedFields: ").Append(this.SharedFields).Append("\n");
            sb.Append("  Title: ").Append(this.Title).Append("\n");
            sb.Append("  TrackerItemField: ").Append(this.TrackerItemField).Append("\n");
            sb.Append("  Type: ").Append(this.Type).Append("\n");
            sb.Append("  ValueModel: ").Append(this.ValueModel).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializing through the subtype converter needs a valid Type value for the JSON to
            // be read back correctly.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Explicit implementation that forwards to BaseValidate, so field subtypes can call
            // the base checks and add their own.
            return this.BaseValidate(validationContext);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        protected IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> BaseValidate(ValidationContext validationContext)
        {
            // AbstractField itself has no checks: null strings and lists, Id 0 and negative Ids
            // all pass.
            yield break;
        }

    }
}
