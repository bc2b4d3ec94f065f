using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// AutomatedTestRunRequest
    /// </summary>
    [DataContract(Name = "AutomatedTestRunRequest")]
    public partial class AutomatedTestRunRequest
    {
    }
}
