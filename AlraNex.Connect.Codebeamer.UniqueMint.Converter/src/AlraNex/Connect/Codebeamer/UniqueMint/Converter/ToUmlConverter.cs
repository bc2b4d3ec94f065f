/*
 * Converts tracker items back into model objects and undoes the value changes made by
 * FromUmlConverter. The documentation prefix and suffix are stripped, the "--" and empty-text
 * markers become empty strings, and dates go through the UTC date extension. Before the base tags
 * are added, each result receives fixed default tags chosen by its UML type. Objects with no owner
 * in the source are attached to a generated Model package. External ids are read from the source
 * repository only when it is an integer-keyed adapter reader.
 */
using System;
using System.Collections.Generic;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Mapping.Converter;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Converter
{
    public class ToUmlConverter : ToUmlMappingConverter
    {
        /// <summary>
        /// These fields are mutable and read by both converters, so changing one alters the
        /// wrapping and the stripping together.
        /// </summary>
        internal static string HtmlPrefix = "[{Html\r\n\r\n";
        internal static string HtmlSuffix = "\r\n}]";
        /// <summary>
        /// Marker for empty documentation. FromUmlConverter writes it for empty text, and
        /// ConvertDocumentation below maps it back to an empty string.
        /// </summary>
        internal static string EmptyDocumentationValue = "--";

        public ToUmlConverter(IModelReader sourceRepository, string mappingString, bool isExportMapping, IDictionary<string, MatchingRule> usedMatchingRules, EALinkGenerator eaLinkGenerator, bool ignorePlaceholders = false, CancellationToken cancellationToken = default)
            : base(sourceRepository, new Map(new CodebeamerMappingOptions(mappingString), valueConverters), isExportMapping, "3", usedMatchingRules, eaLinkGenerator, ignorePlaceholders, cancellationToken)
        {
        }

        /// <summary>
        /// SetConstantDates runs first, so its fixed tags overwrite values that came from the
        /// mapping. The stereotype name is recorded before the base call, so that call already
        /// finds it in importedValueNames.
        /// </summary>
        protected override void AddAdditionalTags(IIntermediateObject objectToBeConverted, IntermediateObjectBuilder resultObject, ICollection<string> importedValueNames)
        {
            resultObject.SetConstantDates();

            if (!string.IsNullOrEmpty(resultObject.GetTagValue("EA Specifics 1.0::StereotypeString", string.Empty)))
            {
                importedValueNames.Add("T:EA Specifics 1.0::StereotypeString");
            }

            base.AddAdditionalTags(objectToBeConverted, resultObject, importedValueNames);
        }

        protected override string GetExternalIdString(Identifier objectIdentifier)
        {
            // When the source repository is not an IAdapterReader<int>, the null-conditional call
            // yields null and so does this method.
            var adapterReader = SourceRepository as IAdapterReader<int>;
            return adapterReader?.GetExternalId(objectIdentifier.Id).ToInvariantString();
        }

        protected override IEnumerable<IIntermediateElement> CreatePlaceholderIfNecessary(Identifier objectIdentifier, string proposedName)
        {
            string identifier = GetExternalIdString(objectIdentifier);
            // A supplied name wins. Otherwise the name is derived from the external id, which may
            // itself be null.
            string name = proposedName ?? Placeholders.GetPlaceholderObjectName(identifier);
            return base.CreatePlaceholderIfNecessary(objectIdentifier, identifier, name);
        }

        /// <summary>
        /// This is an iterator method, so nothing runs until the caller enumerates the result,
        /// including the adding of the Owner reference.
        /// </summary>
        protected override IEnumerable<IIntermediateElement> AddOwners(IIntermediateObject objectToBeConverted, IntermediateObjectBuilder resultObject, List<IntermediateReference> resultReferences)
        {
            // Only objects without an owner get the generated package. Objects that have an owner
            // yield nothing.
            if (SourceRepository.GetOwner(objectToBeConverted.Identifier) == null)
            {
                IntermediateObjectBuilder itemTypeObject = CreateObject("model_guid", "Model", AllUmlTypes.Package, true);

                resultReferences.AddReference(resultObject.Identifier, itemTypeObject.Identifier, "Owner");

                yield return itemTypeObject.ToIntermediateObject();
            }
        }

        /// <summary>
        /// Returns the shared static dictionary itself, so changes made by a caller reach every
        /// converter built later.
        /// </summary>
        public static IDictionary<string, Func<string, string>> GetValueConverters()
        {
            return valueConverters;
        }      

        private static string ConvertDates(string value)
        {
            return value.ToUTCDateString();
        }

        private static string ConvertDocumentation(string value)
        {
            string docs = ConvertInetLinks(value);
            docs = ConvertEaLinksToElementLinks(docs);

            // The length check guards the slices below. For example, the prefix, <b>x</b> and the
            // suffix leave just <b>x</b>, while text carrying only one of the two parts stays
            // unchanged.
            if (docs.Length >= HtmlPrefix.Length + HtmlSuffix.Length && docs.StartsWith(HtmlPrefix) && docs.EndsWith(HtmlSuffix))
            {
                docs = docs[HtmlPrefix.Length..];
                docs = docs[..^HtmlSuffix.Length];
            }

            // This check comes after stripping, so "--" becomes an empty string whether or not it
            // was wrapped.
            return docs == EmptyDocumentationValue ? "" : docs;
        }

        private static string ConvertContent(string value)
        {
            // Reverses FromUmlConverter.ConvertContent. Any other value, including a blank one,
            // passes through unchanged.
            return value == CodebeamerTrackerItem.EMPTY_TEXT_VALUE ? "" : value;
        }

        /// <summary>
        /// The keys match the table in FromUmlConverter, so each of these fields has a converter in
        /// both directions.
        /// </summary>
        private static IDictionary<string, Func<string, string>> valueConverters = new Dictionary<string, Func<string, string>>
        {
            { "Element Metadata 1.0::CreatedDate", ConvertDates },
            { "Element Metadata 1.0::ModifiedDate", ConvertDates },
            { "Documentation", ConvertDocumentation },
            { "Name", ConvertContent }
        };
    }
}
