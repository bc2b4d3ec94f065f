using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ProjectSearchResult
    /// </summary>
    [DataContract(Name = "ProjectSearchResult")]
    public partial class ProjectSearchResult
    {
    }
}
