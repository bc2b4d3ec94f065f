using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DateField
    /// </summary>
    [DataContract(Name = "DateField")]
    public partial class DateField : AbstractField
    {
    }
}
