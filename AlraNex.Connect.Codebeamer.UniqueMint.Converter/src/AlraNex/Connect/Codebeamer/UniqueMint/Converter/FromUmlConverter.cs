/*
 * Converts model objects into tracker items, using a mapping string together with a shared table
 * of per-field value converters. Dates become round-trip text with no time zone suffix. Empty
 * names and empty documentation are replaced by fixed marker values. Documentation that contains
 * HTML tags is wrapped in the prefix and suffix that ToUmlConverter strips again. After the
 * mapping, the EA position tag is also copied into an Ordinal tag.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Mapping.Converter;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Converter
{
    public class FromUmlConverter : FromUmlMappingConverter
    {
        public FromUmlConverter(IModelReader sourceRepository, string mappingString, EALinkGenerator eaLinkGenerator, CancellationToken cancellationToken = default)
            : base(sourceRepository, new Map(new CodebeamerMappingOptions(mappingString), valueConverters), "Tracker", eaLinkGenerator, cancellationToken)
        {
        }

        /// <summary>
        /// Runs once per converted object. A null or empty Pos leaves any existing Ordinal tag
        /// unchanged, while any other value, including "0", is copied as it is.
        /// </summary>
        protected override void AdditionalMapping(IIntermediateObject objectToBeConverted, IntermediateObjectBuilder resultObject)
        {
            var pos = objectToBeConverted.GetTagValue("EA Specifics 1.0::Pos", null);

            if (!string.IsNullOrEmpty(pos))
            {
                resultObject.AddOrUpdateTag("Ordinal", pos);
            }
        }

        /// <summary>
        /// Returns the static dictionary itself rather than a copy, so a caller that changes it
        /// affects every converter built afterwards.
        /// </summary>
        public static IDictionary<string, Func<string, string>> GetValueConverters()
        {
            return valueConverters;
        }

        /// <summary>
        /// The parse uses the current culture. On success the kind is cleared, so "o" emits no Z or
        /// offset suffix. On failure it returns the round-trip text of DateTime.MinValue instead of
        /// throwing.
        /// </summary>
        private static string ConvertDates(string value)
        {
            if (DateTime.TryParse(value, out var parsedDate))
            {
                return DateTime.SpecifyKind(parsedDate, DateTimeKind.Unspecified).ToString("o");
            }

            return "0001-01-01T00:00:00.0000000";
        }

        private static string ConvertDocumentation(string value)
        {
            string html = DocumentationToHtml(value);
            // Both an empty result and an existing "--" become the empty marker, which
            // ToUmlConverter turns back into an empty string.
            if (html == string.Empty || html == ToUmlConverter.EmptyDocumentationValue)
            {
                return ToUmlConverter.EmptyDocumentationValue;
            }

            html = ConvertInetLinks(html);
            html = ConvertElementLinksToEaLink(html);

            // Only text holding at least one tag pair, or a single tag such as <br/>, is wrapped.
            // For example <b>x</b> becomes the prefix, then <b>x</b>, then the suffix, while plain
            // text is returned bare.
            if (htmlRegex.IsMatch(html))
            {
                return ToUmlConverter.HtmlPrefix + html + ToUmlConverter.HtmlSuffix;
            }

            return html;
        }

        private static string ConvertContent(string value)
        {
            // Only spaces are trimmed, so a name made of spaces becomes the empty marker, but one
            // holding only a tab or a newline is kept unchanged.
            if (string.IsNullOrEmpty(value.Trim(' ')) || value == CodebeamerTrackerItem.EMPTY_TEXT_VALUE)
            {
                return CodebeamerTrackerItem.EMPTY_TEXT_VALUE;
            }

            return value;
        }

        /// <summary>
        /// The base constructor call reads this field, which works because static initializers
        /// finish before any instance constructor runs.
        /// </summary>
        private static IDictionary<string, Func<string, string>> valueConverters = new Dictionary<string, Func<string, string>>
        {
            { "Element Metadata 1.0::CreatedDate", ConvertDates },
            { "Element Metadata 1.0::ModifiedDate", ConvertDates },
            { "Documentation", ConvertDocumentation },
            { "Name", ConvertContent }
        };

        // Regex to match any HTML tag
        private static Regex htmlRegex = new Regex(@"<([A-Za-z][A-Za-z0-9]*)\b[^>]*>(.*?)<\/\1>|<([A-Za-z][A-Za-z0-9]*|[A-Za-z][A-Za-z0-9]*\s?\/)>", RegexOptions.Compiled);
    }
}
