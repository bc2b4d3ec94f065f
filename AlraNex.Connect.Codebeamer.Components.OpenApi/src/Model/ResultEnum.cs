using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

/// <summary>
///     Defines ResultEnum
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum ResultEnum
{
    /// <summary>
    ///     Enum SUCCESSFUL for value: SUCCESSFUL
    /// </summary>
    [EnumMember(Value = "SUCCESSFUL")] SUCCESSFUL = 1,

    /// <summary>
    ///     Enum FAILED for value: FAILED
    /// </summary>
    [EnumMember(Value = "FAILED")] FAILED = 2
}
