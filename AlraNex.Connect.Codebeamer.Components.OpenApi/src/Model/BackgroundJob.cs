using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// BackgroundJob
    /// </summary>
    [DataContract(Name = "BackgroundJob")]
    public partial class BackgroundJob
    {
    }
}
