using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DeployProject
    /// </summary>
    [DataContract(Name = "DeployProject")]
    public partial class DeployProject
    {
    }
}
