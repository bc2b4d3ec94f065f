using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// Association
    /// </summary>
    [DataContract(Name = "Association")]
    public partial class Association
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Association" /> class.
        /// </summary>
        public Association()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Association" /> class.
        /// </summary>
        public Association(int id = default, bool deleted = default, DateTime? createdAt = default, UserReference createdBy = default, string description = default, DescriptionFormatEnum? descriptionFormat = default, AbstractReference from = default, int version = default, AbstractReference to = default, bool propagatingSuspects = default, bool propagatingDependencies = default, bool biDirectionalPropagation = default, string comment = default, AssociationTypeReference type = default, string url = default)
        {
            this.Id = id;
            this.Deleted = deleted;
            this.CreatedAt = createdAt;
            this.CreatedBy = createdBy;
            this.Description = description;
            this.DescriptionFormat = descriptionFormat;
            this.From = from;
            this.Version = version;
            this.To = to;
            this.PropagatingSuspects = propagatingSuspects;
            this.PropagatingDependencies = propagatingDependencies;
            this.BiDirectionalPropagation = biDirectionalPropagation;
            this.Comment = comment;
            this.Type = type;
            this.Url = url;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Deleted
        /// </summary>
        [DataMember(Name = "deleted", EmitDefaultValue = true)]
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or Sets CreatedAt
        /// </summary>
        [DataMember(Name = "createdAt", EmitDefaultValue = false)]
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// Gets or Sets CreatedBy
        /// </summary>
        [DataMember(Name = "createdBy", EmitDefaultValue = false)]
        public UserReference CreatedBy { get; set; }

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
        /// Gets or Sets From
        /// </summary>
        [DataMember(Name = "from", EmitDefaultValue = false)]
        public AbstractReference From { get; set; }

        /// <summary>
        /// Gets or Sets Version
        /// </summary>
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public int Version { get; set; }

        /// <summary>
        /// Gets or Sets To
        /// </summary>
        [DataMember(Name = "to", EmitDefaultValue = false)]
        public AbstractReference To { get; set; }

        /// <summary>
        /// Gets or Sets PropagatingSuspects
        /// </summary>
        [DataMember(Name = "propagatingSuspects", EmitDefaultValue = true)]
        public bool PropagatingSuspects { get; set; }

        /// <summary>
        /// Gets or Sets PropagatingDependencies
        /// </summary>
        [DataMember(Name = "propagatingDependencies", EmitDefaultValue = true)]
        public bool PropagatingDependencies { get; set; }

        /// <summary>
        /// Gets or Sets BiDirectionalPropagation
        /// </summary>
        [DataMember(Name = "biDirectionalPropagation", EmitDefaultValue = true)]
        public bool BiDirectionalPropagation { get; set; }

        /// <summary>
        /// Gets or Sets Comment
        /// </summary>
        [DataMember(Name = "comment", EmitDefaultValue = false)]
        public string Comment { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public AssociationTypeReference Type { get; set; }

        /// <summary>
        /// Gets or Sets Url
        /// </summary>
        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string Url { get; set; }
    }
}
