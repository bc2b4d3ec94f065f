using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ExportProject
    /// </summary>
    [DataContract(Name = "ExportProject")]
    public partial class ExportProject
    {
    }
}
