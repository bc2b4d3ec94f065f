using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// SimpleReportSettings
    /// </summary>
    [DataContract(Name = "SimpleReportSettings")]
    public partial class SimpleReportSettings
    {
    }
}
