using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkingSetTracker
    /// </summary>
    [DataContract(Name = "WorkingSetTracker")]
    public partial class WorkingSetTracker
    {
    }
}
