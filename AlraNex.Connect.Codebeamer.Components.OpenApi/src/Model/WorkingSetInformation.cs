using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkingSetInformation
    /// </summary>
    [DataContract(Name = "WorkingSetInformation")]
    public partial class WorkingSetInformation
    {
    }
}
