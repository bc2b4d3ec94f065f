using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ArtifactReferenceField
    /// </summary>
    [DataContract(Name = "ArtifactReferenceField")]
    public partial class ArtifactReferenceField : AbstractField
    {
    }
}
