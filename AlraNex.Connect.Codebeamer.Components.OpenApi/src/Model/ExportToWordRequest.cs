using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ExportToWordRequest
    /// </summary>
    [DataContract(Name = "ExportToWordRequest")]
    public partial class ExportToWordRequest
    {
    }
}
