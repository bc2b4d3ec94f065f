using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkflowTransitionReference
    /// </summary>
    [DataContract(Name = "WorkflowTransitionReference")]
    public partial class WorkflowTransitionReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowTransitionReference" /> class.
        /// </summary>
        public WorkflowTransitionReference()
        {
            this.Type = "WorkflowTransitionReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowTransitionReference" /> class.
        /// </summary>
        public WorkflowTransitionReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "WorkflowTransitionReference";
            this.CommonItemId = commonItemId;
        }
    }
}
