using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WikiTextField
    /// </summary>
    [DataContract(Name = "WikiTextField")]
    public partial class WikiTextField : AbstractField
    {
    }
}
