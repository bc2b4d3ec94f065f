using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ProjectChoiceField
    /// </summary>
    [DataContract(Name = "ProjectChoiceField")]
    public partial class ProjectChoiceField : AbstractField
    {
    }
}
