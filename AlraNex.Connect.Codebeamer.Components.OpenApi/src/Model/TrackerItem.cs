using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItem
    /// </summary>
    [DataContract(Name = "TrackerItem")]
    public partial class TrackerItem
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets DescriptionFormat
        /// </summary>
        [DataMember(Name = "descriptionFormat", EmitDefaultValue = false)]
        public DescriptionFormatEnum? DescriptionFormat { get; set; }

        /// <summary>
        /// Gets or Sets CreatedAt
        /// </summary>
        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Gets or Sets CreatedBy
        /// </summary>
        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public UserReference CreatedBy { get; set; }

        /// <summary>
        /// Gets or Sets ModifiedAt
        /// </summary>
        [DataMember(Name = "modifiedAt", EmitDefaultValue = false)]
        public DateTime ModifiedAt { get; set; }

        /// <summary>
        /// Gets or Sets ModifiedBy
        /// </summary>
        [DataMember(Name = "modifiedBy", EmitDefaultValue = false)]
        public UserReference ModifiedBy { get; set; }

        /// <summary>
        /// Gets or Sets Parent
        /// </summary>
        [DataMember(Name = "parent", EmitDefaultValue = false)]
        public TrackerItemReference Parent { get; set; }

        /// <summary>
        /// Gets or Sets Children
        /// </summary>
        [DataMember(Name = "children", EmitDefaultValue = false)]
        public List<TrackerItemReference> Children { get; set; }

        /// <summary>
        /// Gets or Sets Version
        /// </summary>
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public int Version { get; set; }

        /// <summary>
        /// Gets or Sets AssignedTo
        /// </summary>
        [DataMember(Name = "assignedTo", EmitDefaultValue = false)]
        public List<AbstractReference> AssignedTo { get; set; }

        /// <summary>
        /// Gets or Sets AssignedAt
        /// </summary>
        [DataMember(Name = "assignedAt", EmitDefaultValue = false)]
        public DateTime? AssignedAt { get; set; }

        /// <summary>
        /// Gets or Sets ClosedAt
        /// </summary>
        [DataMember(Name = "closedAt", EmitDefaultValue = false)]
        public DateTime? ClosedAt { get; set; }

        /// <summary>
        /// Gets or Sets StartDate
        /// </summary>
        [DataMember(Name = "startDate", EmitDefaultValue = false)]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or Sets EndDate
        /// </summary>
        [DataMember(Name = "endDate", EmitDefaultValue = false)]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or Sets StoryPoints
        /// </summary>
        [DataMember(Name = "storyPoints", EmitDefaultValue = false)]
        public int? StoryPoints { get; set; }

        /// <summary>
        /// Gets or Sets Tracker
        /// </summary>
        [DataMember(Name = "tracker", EmitDefaultValue = false)]
        public TrackerReference Tracker { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name = "status", EmitDefaultValue = false)]
        public AbstractReference Status { get; set; }

        /// <summary>
        /// Gets or Sets Priority
        /// </summary>
        [DataMember(Name = "priority", EmitDefaultValue = false)]
        public AbstractReference Priority { get; set; }

        /// <summary>
        /// Gets or Sets Categories
        /// </summary>
        [DataMember(Name = "categories", EmitDefaultValue = false)]
        public List<AbstractReference> Categories { get; set; }

        /// <summary>
        /// Gets or Sets ReleaseMethod
        /// </summary>
        [DataMember(Name = "releaseMethod", EmitDefaultValue = false)]
        public AbstractReference ReleaseMethod { get; set; }

        /// <summary>
        /// Gets or Sets Versions
        /// </summary>
        [DataMember(Name = "versions", EmitDefaultValue = false)]
        public List<AbstractReference> Versions { get; set; }

        /// <summary>
        /// Gets or Sets Severities
        /// </summary>
        [DataMember(Name = "severities", EmitDefaultValue = false)]
        public List<AbstractReference> Severities { get; set; }

        /// <summary>
        /// Gets or Sets Resolutions
        /// </summary>
        [DataMember(Name = "resolutions", EmitDefaultValue = false)]
        public List<AbstractReference> Resolutions { get; set; }

        /// <summary>
        /// Gets or Sets Platforms
        /// </summary>
        [DataMember(Name = "platforms", EmitDefaultValue = false)]
        public List<AbstractReference> Platforms { get; set; }

        /// <summary>
        /// Gets or Sets Subjects
        /// </summary>
        [DataMember(Name = "subjects", EmitDefaultValue = false)]
        public List<AbstractReference> Subjects { get; set; }

        /// <summary>
        /// Gets or Sets Teams
        /// </summary>
        [DataMember(Name = "teams", EmitDefaultValue = false)]
        public List<AbstractReference> Teams { get; set; }

        /// <summary>
        /// Gets or Sets Areas
        /// </summary>
        [DataMember(Name = "areas", EmitDefaultValue = false)]
        public List<AbstractReference> Areas { get; set; }

        /// <summary>
        /// Gets or Sets Owners
        /// </summary>
        [DataMember(Name = "owners", EmitDefaultValue = false)]
        public List<AbstractReference> Owners { get; set; }

        /// <summary>
        /// Gets or Sets CustomFields
        /// </summary>
        [DataMember(Name = "customFields", EmitDefaultValue = false)]
        public List<AbstractFieldValue> CustomFields { get; set; }

        /// <summary>
        /// Gets or Sets Ordinal
        /// </summary>
        [DataMember(Name = "ordinal", EmitDefaultValue = false)]
        public int Ordinal { get; set; }

        /// <summary>
        /// Gets or Sets TypeName
        /// </summary>
        [DataMember(Name = "typeName", EmitDefaultValue = false)]
        public string TypeName { get; set; }

        /// <summary>
        /// Gets or Sets CommonItemId
        /// </summary>
        [DataMember(Name = "commonItemId", EmitDefaultValue = false)]
        public int CommonItemId { get; set; }
    }
}
