using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkingSetItemMapping
    /// </summary>
    [DataContract(Name = "WorkingSetItemMapping")]
    public partial class WorkingSetItemMapping
    {
    }
}
