using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// LanguageField
    /// </summary>
    [DataContract(Name = "LanguageField")]
    public partial class LanguageField : AbstractField
    {
    }
}
