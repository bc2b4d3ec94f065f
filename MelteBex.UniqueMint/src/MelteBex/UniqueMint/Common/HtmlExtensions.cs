using System.Text.RegularExpressions;

namespace MelteBex.UniqueMint.Common;

/// <summary>
/// Text of EA notes as HTML.
/// </summary>
public static class HtmlExtensions
{
    /// <summary>EA notes (inline formatting tags, lines separated by line breaks) as HTML: each line break becomes "&lt;br /&gt;".</summary>
    public static string ToCleanHtmlText(string eaText) => Regex.Replace(eaText ?? string.Empty, "\r\n|\r|\n", "<br />");
}
