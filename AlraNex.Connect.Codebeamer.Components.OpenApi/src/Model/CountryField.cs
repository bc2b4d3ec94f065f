using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// CountryField
    /// </summary>
    [DataContract(Name = "CountryField")]
    public partial class CountryField : AbstractField
    {
    }
}
