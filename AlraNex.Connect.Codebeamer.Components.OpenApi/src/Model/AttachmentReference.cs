using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// AttachmentReference
    /// </summary>
    [DataContract(Name = "AttachmentReference")]
    public partial class AttachmentReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentReference" /> class.
        /// </summary>
        public AttachmentReference()
        {
            this.Type = "AttachmentReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentReference" /> class.
        /// </summary>
        public AttachmentReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "AttachmentReference";
            this.CommonItemId = commonItemId;
        }
    }
}
