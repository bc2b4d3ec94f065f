using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ReviewMemberReferenceField
    /// </summary>
    [DataContract(Name = "ReviewMemberReferenceField")]
    public partial class ReviewMemberReferenceField : AbstractField
    {
    }
}
