using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using HtmlAgilityPack;

namespace AlraNex.Connect.Common.ApiConnector.Extensions;

public static class HtmlStringExtensions
{
    /// <summary>
    /// Converts the given HTML string to a formatted plain‐text representation, preserving
    /// common list and block‐element whitespace in a human‐readable way.
    /// </summary>
    /// <param name="html">The HTML fragment or document to convert.</param>
    /// <returns>
    /// A trimmed string where:
    /// <list type="bullet">
    ///   <item><description><c>&lt;ul&gt;</c>/<c>&lt;li&gt;</c> render as “• ” bullets.</description></item>
    ///   <item><description><c>&lt;ol&gt;</c>/<c>&lt;li&gt;</c> render as “1. ”, “2. ”, etc.</description></item>
    ///   <item><description><c>&lt;p&gt;</c>/<c>&lt;div&gt;</c> blocks start on a new line.</description></item>
    ///   <item><description><c>&lt;br&gt;</c> yields a single newline.</description></item>
    ///   <item><description>Inline tags are flattened into continuous text.</description></item>
    /// </list>
    /// </returns>
    public static string HtmlToFormattedText(this string html)
    {
        // OptionEmptyCollection makes SelectNodes return an empty collection instead of null, so
        // ul or ol without li elements does not throw.
        var doc = new HtmlDocument { OptionEmptyCollection = true };
        doc.LoadHtml(html ?? "");

        var sb = new StringBuilder();
        // The counter of 1 only matters for li elements reached outside an ol.
        WalkNode(doc.DocumentNode, sb, indentLevel: 0, orderedCounter: 1);

        // überzählige führende/nachfolgende Leerzeichen oder Umbrüche entfernen
        return CollapseSpaces(sb.ToString()).Trim();
    }

    private static void WalkNode(HtmlNode node, StringBuilder sb, int indentLevel, int orderedCounter)
    {
        switch (node.NodeType)
        {
            case HtmlNodeType.Document:
                foreach (var child in node.ChildNodes)
                    WalkNode(child, sb, indentLevel, orderedCounter);
                break;

            case HtmlNodeType.Text:
                // Whitespace runs collapse to one space; a leading space is dropped after existing
                // whitespace, so "a <b>b</b>" gives "a b".
                var text = Regex.Replace(node.InnerText, @"\s+", " ");
                if (text.StartsWith(" ") && (sb.Length == 0 || char.IsWhiteSpace(sb[sb.Length - 1])))
                    text = text.TrimStart();
                if (!string.IsNullOrEmpty(text))
                    sb.Append(text);
                break;

            case HtmlNodeType.Element:
                switch (node.Name)
                {
                    // Style content is dropped; plain element text would otherwise carry CSS into
                    // the output.
                    case "style":
                        break;
                    case "br":
                        sb.Append("\n");
                        break;

                    case "div":
                    case "p":
                        // Block‐Element: Zeilenumbruch vor und nach
                        sb.Append("\n");
                        foreach (var child in node.ChildNodes)
                            WalkNode(child, sb, indentLevel, orderedCounter);
                        sb.Append("\n");
                        break;

                    case "ul":
                        // führender Umbruch
                        sb.Append("\n");
                        // Only direct li children are visited; other children of the list, text
                        // included, are skipped.
                        foreach (var li in node.SelectNodes("./li"))
                            WalkNode(li, sb, indentLevel, orderedCounter);
                        // dahinter noch ein Umbruch
                        sb.Append("\n");
                        break;

                    case "ol":
                        sb.Append("\n");
                        // Each ol restarts at 1, and the number is passed down so the li can print
                        // "1. ", "2. ".
                        int counter = 1;
                        foreach(var li1 in node.SelectNodes("./li"))
                        {
                            WalkNode(li1, sb, indentLevel, counter);
                            counter++;
                        }
                            
                        sb.Append("\n");
                        break;

                    case "li":
                        // Einzug je nach Tiefe
                        sb.Append(new string(' ', indentLevel * 2));
                        // Marker
                        var marker = node.ParentNode.Name == "ol"
                            ? $"{orderedCounter}. "
                            : "• ";
                        sb.Append(marker);

                        // Inhalt
                        foreach (var child in node.ChildNodes)
                            WalkNode(child, sb, indentLevel + 1, orderedCounter);
                        // Nach jedem Listenelement ein Umbruch
                        sb.Append("\n");
                        break;

                    case "a":
                        var linkText = node.InnerText.Trim();
                        var href = node.GetAttributeValue("href", "");
                        sb.Append($" {linkText} ({href})");
                        break;

                    case "img":
                        var alt = node.GetAttributeValue("alt", "").Trim();
                        var src = node.GetAttributeValue("src", "");
                        // The alt text is preferred, with src as the fallback label.
                        sb.Append($" [Image: {(string.IsNullOrEmpty(alt) ? src : alt)}]");
                        break;


                    default:
                        // Inline-Elemente (strong, span, em, …) rekursiv
                        foreach (var child in node.ChildNodes)
                            WalkNode(child, sb, indentLevel, orderedCounter);
                        break;
                }
                break;

            case HtmlNodeType.Comment:
                break;
        }
    }

    /// <summary>
    /// Empty lines are removed, so a p block never produces a blank line; decoding runs last so an
    /// encoded newline is not split.
    /// </summary>
    private static string CollapseSpaces(string s)
    {
        // erst alle trailing Spaces direkt vor Umbruch und leere Zeilen entfernen:
        string trimmedTrailing = string.Join("\n",
            s.Split('\n')
         .Select(line => line.TrimEnd())
         .Where(line => line.Length > 0));

        // dann HTML-Entities dekodieren:
        return HttpUtility.HtmlDecode(trimmedTrailing);
    }
}
