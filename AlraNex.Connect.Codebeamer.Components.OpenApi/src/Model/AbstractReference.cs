/*
 * A polymorphic reference model whose JSON form is chosen by its type discriminator: the
 * JsonSubtypes converter maps each listed discriminator value to the subclass of the same name
 * when reading. The constructors make sure a discriminator is always set, so written JSON can be
 * read back as the right subclass. Subclasses such as AssociationTypeReference reuse these four
 * properties and only change the default discriminator.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// AbstractReference
    /// </summary>
    [DataContract(Name = "AbstractReference")]
    [JsonConverter(typeof(JsonSubtypes), "Type")]
    [JsonSubtypes.KnownSubType(typeof(TrackerItemReference), "TrackerItemReference")]
    [JsonSubtypes.KnownSubType(typeof(ChoiceOptionReference), "ChoiceOptionReference")]
    [JsonSubtypes.KnownSubType(typeof(TrackerReference), "TrackerReference")]
    [JsonSubtypes.KnownSubType(typeof(ProjectReference), "ProjectReference")]
    [JsonSubtypes.KnownSubType(typeof(TrackerTypeReference), "TrackerTypeReference")]
    [JsonSubtypes.KnownSubType(typeof(UserReference), "UserReference")]
    [JsonSubtypes.KnownSubType(typeof(AssociationTypeReference), "AssociationTypeReference")]
    [JsonSubtypes.KnownSubType(typeof(FieldReference), "FieldReference")]
    [JsonSubtypes.KnownSubType(typeof(AttachmentReference), "AttachmentReference")]
    [JsonSubtypes.KnownSubType(typeof(RoleReference), "RoleReference")]
    [JsonSubtypes.KnownSubType(typeof(UserGroupReference), "UserGroupReference")]
    [JsonSubtypes.KnownSubType(typeof(WorkflowTransitionReference), "WorkflowTransitionReference")]
    [JsonSubtypes.KnownSubType(typeof(RepositoryReference), "RepositoryReference")]
    [JsonSubtypes.KnownSubType(typeof(WikiPageReference), "WikiPageReference")]
    [JsonSubtypes.KnownSubType(typeof(ReportReference), "ReportReference")]
    [JsonSubtypes.KnownSubType(typeof(TrackerItemChildReference), "TrackerItemChildReference")]
    public partial class AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractReference" /> class.
        /// </summary>
        public AbstractReference()
        {
            // A subclass's parameterless constructor first runs this one and then overwrites Type.
            // For example, new AttachmentReference() passes through "AbstractReference" and ends
            // with "AttachmentReference".
            this.Type = "AbstractReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractReference" /> class.
        /// </summary>
        public AbstractReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            // Because EmitDefaultValue is false, an Id of 0 is left out of the serialized output.
            this.Id = id;
            this.Name = name;
            // If type is null, the base discriminator is used. Passing a subclass name such as
            // "UserReference" only changes the emitted string; the object is still a plain
            // AbstractReference.
            this.Type = type ?? "AbstractReference";
            // As with Id, a CommonItemId of 0 is omitted when the object is serialized.
            this.CommonItemId = commonItemId;
        }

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
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets CommonItemId
        /// </summary>
        [DataMember(Name = "commonItemId", EmitDefaultValue = false)]
        public int CommonItemId { get; set; }
    }
}
