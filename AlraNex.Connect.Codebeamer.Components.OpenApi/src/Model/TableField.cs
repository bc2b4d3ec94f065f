using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TableField
    /// </summary>
    [DataContract(Name = "TableField")]
    public partial class TableField : AbstractField
    {
    }
}
