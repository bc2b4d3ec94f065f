using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkflowTransition
    /// </summary>
    [DataContract(Name = "WorkflowTransition")]
    public partial class WorkflowTransition
    {
    }
}
