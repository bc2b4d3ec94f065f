using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UrlField
    /// </summary>
    [DataContract(Name = "UrlField")]
    public partial class UrlField : AbstractField
    {
    }
}
