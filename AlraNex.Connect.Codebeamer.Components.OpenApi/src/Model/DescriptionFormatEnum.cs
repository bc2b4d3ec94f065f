using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

/// <summary>
///     Defines DescriptionFormatEnum
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
[SuppressMessage("ReSharper", "InconsistentNaming")]
public enum DescriptionFormatEnum
{
    /// <summary>
    ///     Enum PlainText for value: PlainText
    /// </summary>
    [EnumMember(Value = "PlainText")] PlainText = 1,

    /// <summary>
    ///     Enum Html for value: Html
    /// </summary>
    [EnumMember(Value = "Html")] Html = 2,

    /// <summary>
    ///     Enum Wiki for value: Wiki
    /// </summary>
    [EnumMember(Value = "Wiki")] Wiki = 3
}
