using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// RepositoryChoiceField
    /// </summary>
    [DataContract(Name = "RepositoryChoiceField")]
    public partial class RepositoryChoiceField : AbstractField
    {
    }
}
