using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WikiPageReference
    /// </summary>
    [DataContract(Name = "WikiPageReference")]
    public partial class WikiPageReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WikiPageReference" /> class.
        /// </summary>
        public WikiPageReference()
        {
            this.Type = "WikiPageReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WikiPageReference" /> class.
        /// </summary>
        public WikiPageReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "WikiPageReference";
            this.CommonItemId = commonItemId;
        }
    }
}
