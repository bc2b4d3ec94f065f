using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WikiPage
    /// </summary>
    [DataContract(Name = "WikiPage")]
    public partial class WikiPage
    {
    }
}
