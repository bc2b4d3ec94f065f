using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ReportReference
    /// </summary>
    [DataContract(Name = "ReportReference")]
    public partial class ReportReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportReference" /> class.
        /// </summary>
        public ReportReference()
        {
            this.Type = "ReportReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportReference" /> class.
        /// </summary>
        public ReportReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "ReportReference";
            this.CommonItemId = commonItemId;
        }
    }
}
