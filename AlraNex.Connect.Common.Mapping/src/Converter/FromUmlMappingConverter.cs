/*
 * Converts objects from a UML source repository into intermediate elements according to a property
 * mapping, with helpers that derive mapped values and rewrite EA-style text. GetElements resolves
 * an identifier and hands the object to ConvertInternal, and IgnoreObjectOnConvert decides which
 * objects are skipped. MapProperties walks the property mappings, asking GetMappedValue for
 * computed values such as types, multiplicity bounds, defaults and run states, and turns the
 * #VisibleOn mapping into references. ConvertElementLinksToEaLink rewrites links only after a
 * constructor has stored a non-empty link generator.
 */
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using AlraNex.Connect.Common.Mapping.Configuration;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Constants;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Common;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converter.MyUmlAndEa;
using MelteBex.UniqueMint.Converter.MyUmlAndEa.Conversion;
using MelteBex.UniqueMint.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace AlraNex.Connect.Common.Mapping.Converter
{
    public abstract partial class FromUmlMappingConverter : MappingConverter
    {
        protected string _rootType;

        protected static readonly HashSet<string> _referenceWhitelist = new HashSet<string> { "Owner" };

        /// <summary>
        /// The set of identifiers like file, package reference,... to be ignored while converting
        /// </summary>
        private List<Identifier> _identifierSetForConvertingOnlyModelToBeConverted = new List<Identifier>() { ReferenceData.Instance.Root, LostAndFound.Instance.Root, (Identifier)"{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}", (Identifier)"{b5aa7d8b-b75e-7c95-ecc2-94018034cd3b}" };

        /// <summary>
        /// Null unless a constructor supplied a non-empty generator, in which case
        /// ConvertElementLinksToEaLink returns its input unchanged.
        /// </summary>
        private static EALinkGenerator _eALinkGenerator = null;
        private static readonly Regex _elementLinkRegex = new Regex(@"\s+href=""\$element://(.*?)"">", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public FromUmlMappingConverter(IModelReader sourceRepository, IMap mapping, string rootType, EALinkGenerator eaLinkGenerator, CancellationToken cancellationToken)
            : base(mapping, sourceRepository, cancellationToken)
        {
            _rootType = rootType;
            // An empty generator is stored as null, so a missing generator and an empty one both
            // switch link rewriting off.
            _eALinkGenerator = eaLinkGenerator == null || eaLinkGenerator.IsEmptyLink ? null : eaLinkGenerator;

            // As the reading side does: every rule writes my_uml_type, so an exported item matches its rule when read back.
            _map.ExtendMatchingRulesByExternalMyUmlType();
        }

        protected static string ConvertElementLinksToEaLink(string newValue)
        {
            if (_eALinkGenerator != null)
            {
                newValue = _elementLinkRegex.Replace(newValue, m => $" href=\"{_eALinkGenerator.BuildEALink(m.Groups[1].Value)}\">");
            }

            return newValue;
        }

        protected static string ConvertInetLinks(string value)
        {
            return value.Replace("$inet://https://", "https://")
                        .Replace("$inet://http://", "http://");
        }

        /// <summary>
        /// Cancellation is checked before the lookup, and an unknown identifier yields an empty
        /// sequence instead of an error.
        /// </summary>
        public override IEnumerable<IIntermediateElement> GetElements(Identifier identifier)
        {
            _cancellationToken.ThrowIfCancellationRequested();
            var outReferencedObject = SourceRepository.GetObject(identifier);
            if (outReferencedObject == null)
            {
                return Enumerable.Empty<IIntermediateElement>();
            }
            else
            {
                return ConvertInternal(outReferencedObject);
            }
        }

        /// <summary>
        /// Only "Association" is refined by aggregation: "Shared" gives "#Aggregation", "Composite"
        /// gives "#Composition", anything else stays "Association"; other types pass through
        /// unchanged.
        /// </summary>
        private string CalculateElemenetType(string type, string aggregation)
        {
            var result = type;
            if (type == "Association")
            {
                switch (aggregation)
                {
                    case "Shared":
                        return "#Aggregation";
                    case "Composite":
                        return "#Composition";
                    default:
                        return "Association";

                }
            }

            return result;
        }

        /// <summary>
        /// Checks run in order and the first hit returns true: conversion markers, surrogate tag,
        /// connector-end tag, table stereotype, then an ignored topmost owner. Every hit except the
        /// last logs the identifier at debug level.
        /// </summary>
        protected virtual bool IgnoreObjectOnConvert(IIntermediateObject objectToBeConverted)
        {
            // Either the conversion metadata flag or the info tag named by
            // MappingOptions.CreatedByIdentifier being "true" marks the object as produced by a
            // conversion.
            if (objectToBeConverted.MetaInfo.IsCreatedByConversion()
                || objectToBeConverted.MetaInfo.GetInfoTag(_map.MappingOptions.CreatedByIdentifier) == "true")
            {
                _logger.Debug("CreatedByIdentifier: {0}", objectToBeConverted.Identifier.Id);
                return true;
            }

            if (objectToBeConverted.MetaInfo.GetInfoTag("IsSurrogate") == "true")
            {
                _logger.Debug("IsSurrogate: {0}", objectToBeConverted.Identifier.Id);
                return true;
            }

            if (objectToBeConverted.MetaInfo.GetInfoTag("IsConnectorEnd") == "true")
            {
                _logger.Debug("IsConnectorEnd: {0}", objectToBeConverted.Identifier.Id);
                return true;
            }

            if (HasTableStereotype(objectToBeConverted))
            {
                _logger.Debug("HasTableStereotype: {0}", objectToBeConverted.Identifier.Id);
                return true;
            }

            //filters all objects whose topmost owner is one of the ignored root containers
            if (this.IgnoreRelevantObjectForConverting(objectToBeConverted))
            {
                return true;
            }
            return false;
        }
        protected virtual void AdditionalMapping(IIntermediateObject objectToBeConverted, IntermediateObjectBuilder resultObject)
        {
        }

        /// <summary>
        /// Mappings with an empty ExternalName are skipped. "#VisibleOn" adds references to
        /// resultReferences instead of a property; every other mapping reads a tagged or computed
        /// value and writes it under MappingOptions.MappingNamespace. A null value writes nothing.
        /// </summary>
        protected void MapProperties(IIntermediateObject objectToBeConverted, IntermediateObjectBuilder resultObject, IEnumerable<PropertyItem> propertyMappings, IReadOnlyCollection<IntermediateReference> allOutReferences, ICollection<IntermediateReference> resultReferences)
        {
            foreach (var mapping in propertyMappings)
            {
                if (!string.IsNullOrEmpty(mapping.ExternalName))
                {
                    if (mapping.MyUmlName == "#VisibleOn")
                    {
                        // Determine the list of elements (diagrams) this element is visible on.
                        IEnumerable<string> visibilityReferences;
                        // EA-origin objects keep their diagram ids as a semicolon-separated list
                        // in the "UM::#VisibleOn" tag; empty entries, such as after a trailing
                        // ';', are dropped.
                        if (objectToBeConverted.MetaInfo.OriginatesFromEa())
                        {
                            visibilityReferences = objectToBeConverted.GetTagValue("UM::#VisibleOn", "").Split(';', StringSplitOptions.RemoveEmptyEntries);
                        }
                        else
                        {
                            var umlType = objectToBeConverted.GetUmlType();
                            var objectToCheckVisibility = objectToBeConverted;
                            // Since signals and receptions do not have any child elements, we must get the visible on elements from the parent
                            if (umlType == AllUmlTypes.UmlSignal || umlType == AllUmlTypes.Reception)
                            {
                                objectToCheckVisibility = SourceRepository.GetOwnerObject(objectToBeConverted.Identifier);
                            }
                            if (umlType == AllUmlTypes.ConnectorEnd)
                            {
                                // A connector end is checked through the owner of its owner, two
                                // levels up.
                                objectToCheckVisibility = SourceRepository.GetOwnerObject(SourceRepository.GetOwner(objectToBeConverted.Identifier));
                            }
                            // The owner of each "Represents" in-reference's source becomes a
                            // visibility target; Distinct keeps one entry per owner even when the
                            // element is represented there several times.
                            visibilityReferences = SourceRepository.GetInReferences(objectToCheckVisibility.Identifier).Where(r => r.GroupName == "Represents").Select(r => GetOwner(r)).Distinct();
                        }
                        foreach (var visibilityRef in visibilityReferences)
                        {
                            // The reference group is FieldReferencePrefix followed by the
                            // mapping's external name.
                            resultReferences.Add(new IntermediateReference(objectToBeConverted.Identifier, (Identifier)visibilityRef, _map.MappingOptions.FieldReferencePrefix + mapping.ExternalName));
                        }
                    }
                    else
                    {
                        var mappedValue = mapping.IsTaggedValue
                            ? objectToBeConverted.GetTagValue(mapping.MyUmlName, null)
                            : GetMappedValue(objectToBeConverted, allOutReferences, mapping.MyUmlName);

                        if (mappedValue != null)
                        {
                            // A tagged "ea_guid" value is read but never written as a property.
                            if (!(mapping.IsTaggedValue && mapping.MyUmlName == "ea_guid"))
                            {
                                if (mapping.ValueConverter != null)
                                {
                                    mappedValue = mapping.ValueConverter(mappedValue);
                                }

                                resultObject.AddOrUpdateProperty(mapping.ExternalName, _map.MappingOptions.MappingNamespace, mappedValue);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Special names are computed from references and value specifications; any other name is
        /// split by PropertyItem.ParseMyUmlName into property name and namespace and read directly
        /// from the object.
        /// </summary>
        protected string? GetMappedValue(IIntermediateObject objectToBeConverted, IReadOnlyCollection<IntermediateReference> allOutReferences, string myUmlName)
        {
            switch (myUmlName)
            {
                case "#Type":
                    {
                        // A "Classifier" reference takes precedence over a "Type" reference.
                        IntermediateReference? typeReference =
                            allOutReferences.FirstOrDefault(r => r.GroupName == "Classifier")
                            ?? allOutReferences.FirstOrDefault(r => r.GroupName == "Type");
                        Identifier? typeIdentifier = typeReference?.Target;
                        IIntermediateObject? typeObj = SourceRepository.GetObject(typeIdentifier);
                        // A found type object yields its name, identifier and reference group
                        // combined by FormatHashTypeValue; otherwise the stored "UM::#Type" tag is
                        // used, with null as its default.
                        return typeObj is not null
                            ? MappingConverter.FormatHashTypeValue(
                                typeObj.GetPropertyValue("Name", "MyUml"),
                                typeIdentifier,
                                typeReference.GroupName)
                            : objectToBeConverted.GetTagValue("UM::#Type", null);
                    }
                case "#LowerValue":
                case "LowerBound":
                    var lowerValue = objectToBeConverted.Identifier.GetReferencedValueSpecificationValue(SourceRepository, MyUmlReference.LowerValue);
                    // A multiplicity of exactly 1..1 is reported as empty bounds: lower "1" with
                    // upper "1" gives "" for both, while lower "0" with upper "1" gives "0" and
                    // "1".
                    if (lowerValue == "1" && "1" == objectToBeConverted.Identifier.GetReferencedValueSpecificationValue(SourceRepository, MyUmlReference.UpperValue))
                    {
                        lowerValue = "";
                    }

                    return lowerValue;
                case "#UpperValue":
                case "UpperBound":
                    var upperValue = objectToBeConverted.Identifier.GetReferencedValueSpecificationValue(SourceRepository, MyUmlReference.UpperValue);
                    // Mirrors the lower-bound rule, so both bounds turn blank together.
                    if (upperValue == "1" && "1" == objectToBeConverted.Identifier.GetReferencedValueSpecificationValue(SourceRepository, MyUmlReference.LowerValue))
                    {
                        upperValue = "";
                    }

                    return upperValue;
                case "#DefaultValue":
                case "DefaultValue":
                    return objectToBeConverted.Identifier.GetReferencedValueSpecificationValue(SourceRepository, MyUmlReference.DefaultValue);
                case "#RunStates":
                    return GetRunStatesValue(objectToBeConverted);
                default:
                    PropertyItem.ParseMyUmlName(myUmlName, out _, out var propertyName, out var nameSpace);
                    return objectToBeConverted.GetPropertyValue(propertyName, nameSpace);
            }
        }

        /// <summary>
        /// Returns the id of the owner of the reference's source, not of the source itself.
        /// </summary>
        private string GetOwner(IntermediateReference r) => SourceRepository.GetOwner(r.Source).Id;

        /// <summary>
        /// Runs the EA database converter's run-state step on fresh conversion data for the object
        /// and formats the "RunState" property it produces.
        /// </summary>
        private string GetRunStatesValue(IIntermediateObject origin)
        {
            var converter = new UmlToEaDbConverter(SourceRepository);
            var data = new ToEaDBConversionData(origin, converter.Options);
            converter.ApplyRunState(data);
            return FormatRunState(data.New.GetProperty("RunState"));
        }

        private static string FormatRunState(string? raw)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                return string.Empty;
            }

            var sb = new System.Text.StringBuilder();
            foreach (Match m in EaDbToUmlConverter.TimelineStateRegex.Matches(raw).OfType<Match>().ToList())
            {
                string variable = m.Groups["Variable"].Value;
                string value = m.Groups["Value"].Success ? m.Groups["Value"].Value : string.Empty;
                string op = m.Groups["Op"].Value;
                sb.Append(variable).Append('\u00A0').Append(op).Append('\u00A0').Append(value).Append("; ");
            }
            return sb.ToString().TrimEnd(' ');
        }

        /// <summary>
        /// Follows "Stereotype" out-references, skips targets that cannot be resolved and matches
        /// an ordinal prefix on the full qualified name; a missing name counts as empty and never
        /// matches.
        /// </summary>
        protected bool HasTableStereotype(IIntermediateObject io)
        {
            return SourceRepository.GetOutReferences(io, "Stereotype")
                .Select(SourceRepository.GetObject)
                .Where(stereotype => stereotype != null)
                .Any(stereotype => stereotype.GetPropertyValue("StereotypeFullQualifiedName", "MyUmlExt", "").StartsWith("EA Specifics 1.0::t_", StringComparison.Ordinal));
        }

        /// <summary>
        /// Checks whether the topmost owner of a given UML object is one of the containers to be ignored while converting.
        /// </summary>
        /// <returns>Returns true if the object has to be ignored</returns>
        private bool IgnoreRelevantObjectForConverting(IIntermediateObject objectToBeConverted)
        {
            // Only ancestors are compared: packageIden ends as the last non-null owner and stays
            // null for an object without any owner.
            Identifier idenToBeConverted = objectToBeConverted.Identifier;

            /**
            * This loop is about fetching the topmost owner like ReferenceData, OrphanPackage, LostAndFound.
            * Once fetched, the set of identifiers that have to be ignored while converting is checked.
            */
            Identifier? packageIden = null;
            while ((idenToBeConverted = SourceRepository.GetOwner(idenToBeConverted)) != null)
            {
                packageIden = idenToBeConverted;
            }

            //true if the object has to be ignored
            return _identifierSetForConvertingOnlyModelToBeConverted.Contains(packageIden);
        }

        /// <summary>
        /// Copies every info tag except "ImportedValues" into a new builder; the passed metadata is
        /// only read.
        /// </summary>
        protected MetaInfoBuilder FilteredMetaInfoBuilder(MetaInfo metaInfo)
        {
            var result = new MetaInfoBuilder();
            var tagsToBeCopied = metaInfo.Keys.Where(k => k != "ImportedValues");
            foreach (var s in tagsToBeCopied)
            {
                result.AddOrUpdateInfoTag(s, metaInfo.GetInfoTag(s));
            }

            return result;
        }

        protected static string DocumentationToHtml(string eaText)
        {
            try
            {
                // &nbsp; becomes the numeric &#160;, trailing whitespace is trimmed and <br />
                // turns into <br>.
                return HtmlExtensions.ToCleanHtmlText(eaText).Replace("&nbsp;", "&#160;").TrimEnd().Replace("<br />", "<br>");
            }
            catch (Exception ex)
            {
                // Any exception is logged with the input and not rethrown; the caller receives a
                // fixed message text instead.
                _logger.Error(ex, $"Could not parse eaText: {eaText}");
                return "Error while parsing Documentation";
            }
        }
    }
}
