/*
 * Turns objects read from an external source repository into intermediate UML elements according
 * to a mapping, and serves as the shared base for concrete converters that supply external id
 * strings and placeholder creation. GetElements looks up a source object and hands it to the
 * object overload. MapProperties walks the mapping's property items and either writes values onto
 * a result builder or yields extra elements such as value specifications, type references,
 * run-state objects and placeholders. Connectors become a connector object plus two connector ends
 * with deterministic ids, and a missing target gets a placeholder class filed under a fixed
 * placeholder model and a per-root grouping package. Export mode adds matching rules at
 * construction, handles multi-valued groups and #VisibleOn, and reads absent values as empty
 * strings.
 */
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using AlraNex.Connect.Common.ApiConnector;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Constants;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converter.MyUmlAndEa;
using MelteBex.UniqueMint.Converter.MyUmlAndEa.Conversion;
using MelteBex.UniqueMint.Converters;
using MelteBex.UniqueMint.Extensions;

namespace AlraNex.Connect.Common.Mapping.Converter
{
    public abstract partial class ToUmlMappingConverter : MappingConverter
    {
        /// <summary>
        /// Info-tag key read from the root object when building the placeholder grouping package; a
        /// lowercase "id" tag is the fallback.
        /// </summary>
        protected const string Id = "Id";

        /// <summary>
        /// When true, CreatePlaceholderIfNecessary returns nothing, so no placeholder or
        /// placeholder package is produced.
        /// </summary>
        private readonly bool _ignorePlaceholders;
        /// <summary>
        /// Export mode switches MapProperties to collect multiple values per group, to map
        /// #VisibleOn and to pass an empty-string fallback to GetPropertyValue instead of null.
        /// </summary>
        private readonly bool _isExportMapping;
        /// <summary>
        /// Checked at the start of CreatePlaceholderPackage; while true, that method returns no
        /// elements and leaves the package id null.
        /// </summary>
        private bool _isCreatingPlaceholderPackage;
        private readonly string? _rootNameProperty;
        private readonly IDictionary<string, MatchingRule>? _usedMatchingRules;
        private static readonly Regex s_httpMatch
            = new(@"\s+href=""ea://.*?/(.*?)"">", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public ToUmlMappingConverter(
            IModelReader sourceRepository,
            IMap mapping,
            bool isExportMapping,
            string rootNameProperty,
            IDictionary<string, MatchingRule>? usedMatchingRules,
            EALinkGenerator eaLinkGenerator,
            bool ignorePlaceholders,
            CancellationToken cancellationToken)
            : base(mapping, sourceRepository, cancellationToken)
        {
            // A separator line followed by the reader's metadata name and source marks the start
            // of this converter's entries in the data log.
            _dataLogger.Info("===============================================================================");
            _dataLogger.Info($"{sourceRepository.Metadata?.Name} {sourceRepository.Metadata?.Source}");

            _ignorePlaceholders = ignorePlaceholders;
            _isExportMapping = isExportMapping;
            _rootNameProperty = rootNameProperty;
            _usedMatchingRules = usedMatchingRules;
            // A null generator and one reporting an empty link are both stored as null, and
            // ConvertEaLinksToElementLinks then leaves text unchanged. The field is static, so the
            // most recently constructed converter sets it for every instance.
            s_eaLinkGenerator = eaLinkGenerator == null || eaLinkGenerator.IsEmptyLink ? null : eaLinkGenerator;

            if (isExportMapping)
            {
                // Alters the current (copy of the) mapping, intermediate references outside the mapping 
                // will not be changed. We will need to exchange the reference when exporting.
                _map.ExtendMatchingRulesByExternalMyUmlType();
            }
        }

        /// <summary>
        /// Shared by all instances because the static link-conversion helpers read it; it is
        /// written in the constructor.
        /// </summary>
        private static EALinkGenerator? s_eaLinkGenerator = null;

        /// <summary>
        /// Implemented by the concrete converter to render an identifier in the external system's
        /// id format.
        /// </summary>
        protected abstract string GetExternalIdString(Identifier objectIdentifier);

        /// <summary>
        /// Implemented by the concrete converter; MapProperties calls it for #Type values and
        /// CreateConnector calls it with a null name for a connector's target.
        /// </summary>
        protected abstract IEnumerable<IIntermediateElement> CreatePlaceholderIfNecessary(Identifier objectIdentifier, string proposedName);

        public override IEnumerable<IIntermediateElement> GetElements(Identifier identifier)
        {
            // Checks for cancellation before any repository access, so a cancelled run stops
            // before the lookup.
            _cancellationToken.ThrowIfCancellationRequested();

            var sourceObject = SourceRepository.GetObject(identifier);
            if (sourceObject == null)
            {
                // An identifier the repository cannot resolve yields no elements rather than an
                // error.
                return Enumerable.Empty<IIntermediateElement>();
            }

            return GetElements(sourceObject);
        }

        protected static string ConvertEaLinksToElementLinks(string newValue)
        {
            // With no usable generator the text is returned as given.
            if (s_eaLinkGenerator != null)
            {
                newValue = s_httpMatch.Replace(newValue,
                    m => s_eaLinkGenerator.BuildEALink(m.Groups[1].Value) == m.Value
                        ? @" href=""$element://" + System.Web.HttpUtility.UrlDecode(m.Groups[1].Value) + @""">"
                        : m.Value);
            }

            return newValue;
        }

        protected static string ConvertInetLinks(string value)
        {
            return value.Replace("=\"https://", "=\"$inet://https://")
                .Replace("=\"http://", "=\"$inet://http://");
        }

        /// <summary>
        /// Internal trace method that logs the conversion of an object to _dataLogger.
        /// </summary>
        private void TraceType(
            IReadOnlyIntermediateObject objectToBeConverted,
            IReadOnlyIntermediateObject resultObject,
            MatchingRule? usedMatchingRule,
            [CallerMemberName] string methodName = "",
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0)
        {
            // Returning early when the data log target is off skips building the interpolated
            // message.
            if (!_isDataLoggerTargetActive)
                return;

            _dataLogger.Info($"{resultObject.Identifier}: "
                    + $"In:{{{objectToBeConverted.MetaInfo}}}; "
                    + $"Out:{{{resultObject.MetaInfo}}}; "
                    + $"MatchingRule:{{{GetMatchingRuleString(usedMatchingRule)}}} "
                    + $"at:{{{methodName}:{lineNumber}}}");
        }


        /// <summary>
        /// Internal trace method that logs the conversion of a reference to _dataLogger.
        /// </summary>
        private void TraceType(
            IntermediateReference intermediateReference,
            IReadOnlyIntermediateObject resultObject,
            MatchingRule? usedMatchingRule,
            [CallerMemberName] string methodName = "",
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0)
        {
            if (!_isDataLoggerTargetActive)
                return;

            // The reference itself is logged as the input, because a connector has no single
            // source object.
            _dataLogger.Info($"{resultObject.Identifier}: "
                    + $"In:{{{intermediateReference}}}; "
                    + $"Out:{{{resultObject.MetaInfo}}}; "
                    + $"MatchingRule:{{{GetMatchingRuleString(usedMatchingRule)}}} "
                    + $"at:{{{methodName}:{lineNumber}}}");
        }

        private void TraceProperty(
            Identifier? inputId,
            IIntermediateElement resultObject,
            PropertyItem property,
            [CallerMemberName] string methodName = "",
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0)
        {
            if (!_isDataLoggerTargetActive)
                return;

            // Only object results are logged; references yielded during property mapping are
            // passed over silently.
            if (resultObject is IIntermediateObject resultIntermediateObject)
            {
                _dataLogger.Info($"{resultIntermediateObject.Identifier}: "
                                 + $"In:{{{inputId}}}; "
                                 + $"Out:{{{resultIntermediateObject.MetaInfo}}}; "
                                 + $"PropertyItem:{{{PropertyItemString(property)}}} "
                                 + $"at:{{{methodName}:{lineNumber}}}");
            }
        }

        private void TraceResult(
            IReadOnlyIntermediateObject resultObject,
            [CallerMemberName] string methodName = "",
            [CallerFilePath] string filePath = "",
            [CallerLineNumber] int lineNumber = 0)
        {
            // The caller-info attributes fill in the calling member and line, which appear in the
            // "at:" part of the message.
            if (!_isDataLoggerTargetActive)
                return;

            _dataLogger.Info($"{resultObject.Identifier}: "
                             + $"Out:{{{resultObject.MetaInfo}}} "
                             + $"at:{{{methodName}:{lineNumber}}}");
        }

        private string GetMatchingRuleString(MatchingRule? rule)
        {
            if (rule != null)
            {
                // Renders both sides of the rule together with its line and position in the
                // mapping definition, so a log line can be traced back to the rule that produced
                // it.
                return $"MyUml={{{string.Join(", ", rule.MyUmlProperties.Select(mp => mp.Name + "=" + mp.Value))}}}, "
                       + $"External={{{string.Join(", ", rule.ExternalProperties.Select(ep => ep.ToString()))}}} "
                       + $"({rule.LineNumber},{rule.LinePosition})";
            }

            return string.Empty;
        }

        private string PropertyItemString(PropertyItem? property)
        {
            if (property != null)
            {
                // Includes the mapping item's line and position and its converter so a traced
                // property can be found in the mapping definition.
                return $"MyUmlName={property.MyUmlName}, "
                        + $"ExternalName={property.ExternalName} ({property.LineNumber},{property.LinePosition}), "
                        + $"IsTaggedValue={property.IsTaggedValue}, "
                        + $"ValueConverter={property.ValueConverter}";
            }

            return string.Empty;
        }

        /// <summary>
        /// Lazily yields the extra elements a property needs, such as placeholders, references and
        /// value specifications, while plain values are written straight into resultBuilder. Each
        /// written value's name is added to importedValueNames, with a "T:" prefix for tags.
        /// Because the method is an iterator, nothing is written until the caller enumerates the
        /// result.
        /// </summary>
        private IEnumerable<IIntermediateElement> MapProperties(
            IIntermediateObject sourceObject,
            IntermediateObjectBuilder resultBuilder,
            string umlType,
            ICollection<string> importedValueNames,
            IEnumerable<PropertyItem> propertyItems)
        {
            // Items are grouped by their UML target name, and only the first item in each group
            // drives the single-value mapping below.
            foreach (var propertyGroup in propertyItems.GroupBy(p => p.MyUmlName))
            {
                var property = propertyGroup.FirstOrDefault()!;

                // In export mode, a group with several external sources is gathered as distinct
                // converted values, except for '#' pseudo-properties. For example, external values
                // "x" and "y" give two values and are written as a multi-value; "x" and "x"
                // collapse to one and write nothing here. In both cases processing then goes on to
                // the first item's single-value path.
                if (_isExportMapping && !propertyGroup.Key.StartsWith('#') && propertyGroup.Count() > 1)
                {
                    var values = propertyGroup
                        .Select(p =>
                        {
                            var propertyValue = sourceObject.GetPropertyValue(p.ExternalName, _map.MappingOptions.MappingNamespace, "");
                            return p.ValueConverter != null ? p.ValueConverter(propertyValue) : propertyValue;
                        })
                        .Distinct()
                        .ToList();

                    if (values.Count > 1)
                    {
                        if (property.IsTaggedValue)
                        {
                            MappingOneToMany.SetValusOfTag(resultBuilder, property.MyUmlName, values);
                        }
                        else
                        {
                            MappingOneToMany.SetValusOfProperty(resultBuilder, property.MyUmlName, values);
                        }
                    }
                }

                // #VisibleOn is skipped on import. On export, the out-references through the
                // prefixed field name are joined with ';' into a tag, and nothing is written when
                // there are none.
                if (property.MyUmlName == "#VisibleOn")
                {
                    if (!_isExportMapping)
                    {
                        continue;
                    }

                    var visibleOn = SourceRepository.GetOutReferences(sourceObject, _map.MappingOptions.FieldReferencePrefix + property.ExternalName);
                    if (!visibleOn.Any())
                    {
                        continue;
                    }

                    resultBuilder.AddOrUpdateTag("UM::#VisibleOn", string.Join(';', visibleOn));
                    importedValueNames.Add("T:UM::#VisibleOn");
                    continue;
                }

                // The third argument is an empty string on export and null on import. Only a null
                // result skips the property.
                var value = sourceObject.GetPropertyValue(property.ExternalName, _map.MappingOptions.MappingNamespace, _isExportMapping ? "" : null);
                if (value == null)
                {
                    continue;
                }

                switch (property.MyUmlName)
                {
                    case "#Type":
                        // When the value parses, the referenced type's placeholder elements are
                        // yielded before the type reference so the target exists ahead of the
                        // reference to it. A value that does not parse adds nothing.
                        if (ParseHashTypeValue(value, out var proposedName, out var typeId, out var referenceName))
                        {
                            if (referenceName == "")
                            {
                                // With no explicit reference name, an InstanceSpecification points
                                // to its type through "Classifier" and every other type uses
                                // "Type".
                                referenceName = umlType == "InstanceSpecification" ? "Classifier" : "Type";
                            }

                            foreach (var element in CreatePlaceholderIfNecessary(typeId, proposedName))
                            {
                                TraceProperty(sourceObject.Identifier, element, property);
                                yield return element;
                            }

                            yield return new IntermediateReference(resultBuilder.Identifier, typeId, referenceName);
                        }
                        break;

                    case "LowerBound":
                    case "#LowerValue":
                        // Bounds and default values are not stored as plain properties. They
                        // become separate value-specification elements referenced from the result,
                        // created by an extension helper and marked with the created-by
                        // identifier.
                        foreach (var element in IntermediateObject_UmlAndModelReaderOrientedExtensions.AddReferencedValueSpecification(
                                     resultBuilder.Identifier, MyUmlReference.LowerValue, value, _map.MappingOptions.CreatedByIdentifier))
                        {
                            TraceProperty(sourceObject.Identifier, element, property);
                            yield return element;
                        }
                        break;

                    case "UpperBound":
                    case "#UpperValue":
                        foreach (var element in IntermediateObject_UmlAndModelReaderOrientedExtensions.AddReferencedValueSpecification(
                                     resultBuilder.Identifier, MyUmlReference.UpperValue, value, _map.MappingOptions.CreatedByIdentifier))
                        {
                            TraceProperty(sourceObject.Identifier, element, property);
                            yield return element;
                        }
                        break;

                    case "DefaultValue":
                    case "#DefaultValue":
                        foreach (var element in IntermediateObject_UmlAndModelReaderOrientedExtensions.AddReferencedValueSpecification(
                                     resultBuilder.Identifier, MyUmlReference.DefaultValue, value, _map.MappingOptions.CreatedByIdentifier))
                        {
                            TraceProperty(sourceObject.Identifier, element, property);
                            yield return element;
                        }
                        break;

                    case "#RunStates":
                        foreach (var element in ConvertRunStates(sourceObject.Identifier, umlType, value, _map.MappingOptions.CreatedByIdentifier))
                        {
                            TraceProperty(sourceObject.Identifier, element, property);
                            yield return element;
                        }
                        break;

                    default:
                        // Every other name goes through the converter and is written as a tag or a
                        // property.
                        MapValue(resultBuilder, importedValueNames, property, value);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a temporary object that shares the source object's identifier and UML type and
        /// carries the converted run-state string in the "EADB" namespace. It then runs the
        /// run-state step of the existing converter with an empty reader. Each resulting object is
        /// tagged with metaTagName set to "true"; MapProperties passes the created-by identifier as
        /// that tag name.
        /// </summary>
        private static IEnumerable<IIntermediateElement> ConvertRunStates(
            Identifier objectIdentifier,
            string umlType,
            string runStates,
            string metaTagName)
        {
            var runState = ConvertRunStateSVN2Git(runStates);

            var runStateObject = new IntermediateObjectBuilder(objectIdentifier);
            runStateObject.MetaInfo.SetUmlType(umlType);
            runStateObject.AddOrUpdateProperty("RunState", "EADB", runState);

            var modelReader = new EmptyModelReader();
            var eaUmlConverter = new EaDbToUmlConverter(modelReader);
            // The converter requires a reader and options. The empty reader has no content and
            // logs an error if its roots are ever requested.
            var data = new ToUmlConversionData(modelReader, runStateObject.ToIntermediateObject(), ((ConverterBase)eaUmlConverter).Options);

            data = eaUmlConverter.ConvertRunState(data);
            return data.YieldReturnElements.Select(element =>
                element is IIntermediateObject intermediateObject
                    ? intermediateObject.WithMetaTag(metaTagName, "true")
                    : element);
        }

        private static string ConvertRunStateSVN2Git(string? runStates)
        {
            var entries = runStates?.TrimEnd(';')?.Split("; ", StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();

            var result = new StringBuilder();
            foreach (var entry in entries)
            {
                var parts = entry.Split('\u00A0');
                // An entry with no separator has no operator and is dropped.
                if (parts.Length > 1)
                {
                    result.Append($"@VAR;Variable={parts[0]};Value={(parts.Length > 2 ? parts[2] : "")};Op={parts[1]};@ENDVAR;");
                }
            }

            return result.ToString();
        }

        private void MapValue(
            IntermediateObjectBuilder resultBuilder,
            ICollection<string> importedValueNames,
            PropertyItem property,
            string value)
        {
            // The item's converter, when present, is applied before the value is written either as
            // a tag or as a property.
            var convertedValue = property.ValueConverter == null ? value : property.ValueConverter(value);
            if (property.IsTaggedValue)
            {
                AddTaggedValue(resultBuilder, property.MyUmlName, convertedValue);
                importedValueNames.Add("T:" + property.MyUmlName);
                return;
            }

            // The UML name is split into a property name and a namespace, and importedValueNames
            // records the unsplit name.
            PropertyItem.ParseMyUmlName(property.MyUmlName, out bool _, out var propertyName, out var propertyNamespace);
            resultBuilder.AddOrUpdateProperty(propertyName, propertyNamespace, convertedValue);
            importedValueNames.Add(property.MyUmlName);
        }

        /// <summary>
        /// Looks up a tag definition in the loaded profiles to learn its guid prefix, allowed
        /// values and whether it is a memo. Without a definition it falls back to a prefix table
        /// and treats only the requirement text tag as a memo. Without a prefix the tag is written
        /// plainly; with one it gets a guid derived from the prefix and the object's id, so
        /// repeated runs produce the same tag id.
        /// </summary>
        private void AddTaggedValue(IntermediateObjectBuilder resultBuilder, string tagName, string value)
        {
            string? guidPrefix = null;
            string? values = null;
            var isMemo = false;

            // ParseProfileIdentifier only resolves names with at least three "::" parts; for other
            // names this is null and the fallback branch runs.
            var tagDefinition = ParseProfileIdentifier(tagName)?.Profile.GetObject(new Identifier("{" + tagName + "}"));
            if (tagDefinition != null)
            {
                guidPrefix = tagDefinition.GetTagValue("EA Specifics 1.0::GuidPrefix", "");
                values = tagDefinition.GetTagValue("EA Specifics 1.0::Values", "");
                isMemo = tagDefinition.GetTagValue("EA Specifics 1.0::TypeString", "") == "Memo";
            }
            else
            {
                guidPrefix = TaggedValueGuidPrefix.GetPrefix(tagName);
                isMemo = string.Equals(tagName, "SysML1.4::requirement::text", StringComparison.OrdinalIgnoreCase);
            }

            if (string.IsNullOrWhiteSpace(guidPrefix))
            {
                resultBuilder.AddOrUpdateTag(tagName, value);
                return;
            }

            var tagGuid = GuidGenerator.GetTaggedValueGuid(guidPrefix, resultBuilder.Identifier.Id);
            var tag = IntermediateTagExt.Create(
                tagName,
                value,
                tagGuid,
                null,
                string.IsNullOrWhiteSpace(values) ? (isMemo ? "<memo>" : null) : "Values: " + values + "\r\n",
                false);
            resultBuilder.AddOrUpdateTag(tag);
        }

        /// <summary>
        /// The base implementation copies an "Ordinal" property from the mapping namespace into a
        /// position tag. Overrides can add more tags and should record each one in
        /// importedValueNames with the "T:" prefix.
        /// </summary>
        protected virtual void AddAdditionalTags(
            IIntermediateObject objectToBeConverted,
            IntermediateObjectBuilder resultObject,
            ICollection<string> importedValueNames)
        {
            var ordinal = objectToBeConverted.GetProperty("Ordinal", _map.MappingOptions.MappingNamespace);
            // Absence is reported by returning the shared Empty instance, so reference comparison
            // is the check.
            if (!ReferenceEquals(ordinal, IntermediateProperty.Empty))
            {
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Pos", ordinal.Value);
                importedValueNames.Add("T:EA Specifics 1.0::Pos");
            }
        }

        /// <summary>
        /// The base implementation yields nothing; derived converters override it to link the
        /// result to its owners.
        /// </summary>
        protected virtual IEnumerable<IIntermediateElement> AddOwners(
            IIntermediateObject objectToBeConverted,
            IntermediateObjectBuilder resultObject,
            List<IntermediateReference> resultReferences)
        {
            return Enumerable.Empty<IIntermediateElement>();
        }

        /// <summary>
        /// Builds the connector and its two ends, then adds placeholder elements for the target
        /// when the target is not mapped. Placeholders are only requested when the connector step
        /// produced elements.
        /// </summary>
        private ConnectorResult CreateConnector(MappingToResult mappingResult, IntermediateReference intermediateReference)
        {
            var connectorResult = CreateConnectorWithoutPlaceholder(mappingResult, intermediateReference);
            if (connectorResult.Elements.Any())
            {
                connectorResult.Elements.AddRange(CreatePlaceholderIfNecessary(connectorResult.Target, null));
            }

            return connectorResult;
        }

        /// <summary>
        /// Deterministic id: the same source id, target id and link name always give the same
        /// connector guid, so converting the same link again reuses the connector's identity.
        /// </summary>
        public static string GenerateConnectorGuid(
            Identifier sourceId,
            Identifier targetId,
            string linkName)
        {
            return GuidGenerator.GetGuid(sourceId.Id, targetId.Id, linkName);
        }

        private ConnectorResult CreateConnectorWithoutPlaceholder(
            MappingToResult mappingResult,
            IntermediateReference intermediateReference)
        {
            // Aggregation and composition are both emitted as Association and differ only by the
            // target end's AggregationKind below. A null UmlType matches no arm and throws.
            var umlType = mappingResult.UmlType switch
            {
                "#Aggregation" => "Association",
                "#Composition" => "Association",
                { } otherType => otherType
            };

            var stereotypes = mappingResult.Stereotypes;
            var result = new ConnectorResult(intermediateReference);

            var connectorId = ToUmlMappingConverter.GenerateConnectorGuid(result.Source.Id, result.Target.Id, mappingResult.LinkField);
            // The end ids are derived from the connector id with fixed labels, so they are just as
            // stable as the connector id.
            var sourceEndId = GuidGenerator.GetGuid("SourceConnectorEnd", connectorId);
            var targetEndId = GuidGenerator.GetGuid("TargetConnectorEnd", connectorId);

            // The connector is not marked as created by conversion; only the two generated ends
            // below are.
            result.Connector = CreateObject(connectorId, "", umlType.ToUmlType(), false);
            result.Connector.MetaInfo.AddOrUpdateInfoTag(_map.MappingOptions.ExternalTypeTag, Map.ExternalTypeLink);
            if (umlType == AllUmlTypes.EA_Connector.ToStringFast())
            {
                result.Connector.MetaInfo.AddOrUpdateInfoTag("Connector_Type", "Connector");
            }

            result.Elements.AddRange(result.Connector.ApplyStereotypes(this, stereotypes, true));

            // The connector is owned by its source object, and it also references its source and
            // target directly.
            result.Elements.Add(new IntermediateReference(result.Connector.Identifier, result.Source, "Owner"));
            result.Elements.Add(new IntermediateReference(result.Connector.Identifier, result.Source, "Source"));
            result.Elements.Add(new IntermediateReference(result.Connector.Identifier, result.Target, "Target"));
            result.Elements.Add(result.Connector.ToIntermediateObject());

            result.SourceEnd = CreateObject(sourceEndId, "", AllUmlTypes.EA_ConnectorEnd, true);
            result.SourceEnd.MetaInfo.AddOrUpdateInfoTag("IsConnectorEnd", "true");
            // Ends of abstractions and associations are marked as association ends.
            if (umlType is "Abstraction" or "Association")
            {
                result.SourceEnd.AddOrUpdateProperty("PropertyKind", "MyUmlExt", "AssociationEnd");
            }
            result.Elements.Add(result.SourceEnd.ToIntermediateObject());
            result.Elements.Add(new IntermediateReference(result.SourceEnd.Identifier, result.Connector.Identifier, "Owner"));
            result.Elements.Add(new IntermediateReference(result.SourceEnd.Identifier, result.Source, "ConnectedObject"));
            result.Elements.Add(new IntermediateReference(result.SourceEnd.Identifier, result.Source, "Type"));
            result.Elements.Add(new IntermediateReference(result.SourceEnd.Identifier, result.Connector.Identifier, "SourceConnectorEndOwner"));

            result.TargetEnd = CreateObject(targetEndId, "", AllUmlTypes.EA_ConnectorEnd, true);
            result.TargetEnd.MetaInfo.AddOrUpdateInfoTag("IsConnectorEnd", "true");
            if (umlType is "Abstraction" or "Association")
            {
                result.TargetEnd.AddOrUpdateProperty("PropertyKind", "MyUmlExt", "AssociationEnd");
            }
            // Only the target end is navigable, which makes the link directed from source to
            // target.
            result.TargetEnd.AddOrUpdateProperty("IsNavigable", "MyUml", "true");
            if (umlType == "Association")
            {
                result.TargetEnd.AddOrUpdateProperty("AggregationKind", "MyUml", mappingResult.UmlType switch
                {
                    "#Aggregation" => "Shared",
                    "#Composition" => "Composite",
                    _ => "None"
                });
            }

            result.Elements.Add(result.TargetEnd.ToIntermediateObject());
            result.Elements.Add(new IntermediateReference(result.TargetEnd.Identifier, result.Connector.Identifier, "Owner"));
            result.Elements.Add(new IntermediateReference(result.TargetEnd.Identifier, result.Target, "ConnectedObject"));
            result.Elements.Add(new IntermediateReference(result.TargetEnd.Identifier, result.Target, "Type"));
            result.Elements.Add(new IntermediateReference(result.TargetEnd.Identifier, result.Connector.Identifier, "TargetConnectorEndOwner"));

            // Only the generic connector type also lists both ends from the connector side.
            if (umlType == AllUmlTypes.EA_Connector.ToStringFast())
            {
                result.Elements.Add(new IntermediateReference(result.Connector.Identifier, result.SourceEnd.Identifier, "ConnectorEnd"));
                result.Elements.Add(new IntermediateReference(result.Connector.Identifier, result.TargetEnd.Identifier, "ConnectorEnd"));
            }


            TraceType(intermediateReference, result.Connector, mappingResult.UsedMatchingRule);
            TraceType(intermediateReference, result.SourceEnd, null);
            TraceType(intermediateReference, result.TargetEnd, null);

            return result;
        }

        /// <summary>
        /// Collects everything produced for one connector: the elements to emit, the source and
        /// target taken from the mapped reference, and the builders for the connector and its ends,
        /// which CreateConnectorWithoutPlaceholder assigns.
        /// </summary>
        protected record ConnectorResult
        {
            private readonly List<IIntermediateElement> _elements;
            private readonly Identifier _source;
            private IntermediateObjectBuilder? _sourceEnd;
            private readonly Identifier _target;
            private IntermediateObjectBuilder? _targetEnd;
            private IntermediateObjectBuilder? _connector;

            public ConnectorResult(IntermediateReference ir)
            {
                _elements = new();
                _source = ir.Source;
                _target = ir.Target;
            }

            public List<IIntermediateElement> Elements
            {
                get { return _elements; }
            }

            public Identifier Source
            {
                get { return _source; }
            }

            public IntermediateObjectBuilder? SourceEnd
            {
                get { return _sourceEnd; }
                set { _sourceEnd = value; }
            }

            public Identifier Target
            {
                get { return _target; }
            }

            public IntermediateObjectBuilder? TargetEnd
            {
                get { return _targetEnd; }
                set { _targetEnd = value; }
            }

            public IntermediateObjectBuilder? Connector
            {
                get { return _connector; }
                set { _connector = value; }
            }
        }

        /// <summary>
        /// Each object made here gets its UML type, the matching type tags and a Name property.
        /// Only objects with setCreatedByConversion true also get the created-by info tag.
        /// </summary>
        protected virtual IntermediateObjectBuilder CreateObject(Identifier id, string name, AllUmlTypes umlType, bool setCreatedByConversion)
        {
            var obj = new IntermediateObjectBuilder(id);
            obj.ConvertToMyUmlInstanceOf(umlType);
            EaTagWriter.AddUmlTypeTags(obj);
            obj.AddOrUpdateProperty("Name", "MyUml", name);
            if (setCreatedByConversion)
            {
                obj.MetaInfo.AddOrUpdateInfoTag(_map.MappingOptions.CreatedByIdentifier, "true");
            }

            return obj;
        }

        private void AddExternalIdProperty(
            IntermediateObjectBuilder resultObject,
            string id,
            ICollection<string>? importedValueNames = null)
        {
            // The external id is stored as a tag named by the mapping options. It is recorded as
            // imported only when a collection is supplied.
            resultObject.AddOrUpdateTag(_map.MappingOptions.ExternalIdTag, id);
            if (importedValueNames != null)
            {
                importedValueNames.Add($"T:{_map.MappingOptions.ExternalIdTag}");
            }
        }

        /// <summary>
        /// Produces a placeholder when the identifier has no source object or no mapping to UML.
        /// The placeholder is a Class carrying the external id and a "_placeholder" type tag, owned
        /// by the grouping package. The package elements come first, then the placeholder and its
        /// owner reference. A mapped object yields an empty list.
        /// </summary>
        protected IEnumerable<IIntermediateElement> CreatePlaceholderIfNecessary(
            Identifier objectIdentifier,
            string? externalobjectId,
            string? name)
        {
            if (_ignorePlaceholders)
            {
                // When creating the connector between A and B that has not converted yet both are placeholders,
                // this option is to prevent the creation of the placeholder twice, what causes "...already exists in repository collection"
                return Array.Empty<IIntermediateElement>();
            }

            var result = new List<IIntermediateElement>();

            var sourceObject = SourceRepository.GetObject(objectIdentifier);
            var mapped = _map.GetMappingToMyUml(sourceObject);
            if (sourceObject == null || !mapped.Exists)
            {
                var placeholder = CreateObject(objectIdentifier, name!, AllUmlTypes.Class, true);
                AddExternalIdProperty(placeholder, externalobjectId!);
                placeholder.MetaInfo.AddOrUpdateInfoTag(_map.MappingOptions.ExternalTypeTag, "_placeholder");

                TraceResult(placeholder);

                // The package elements are emitted with every placeholder, and the same
                // identifiers are produced each time.
                result.AddRange(CreatePlaceholderPackage(out var placeholderGroupingPackageId));
                result.Add(placeholder.ToIntermediateObject());
                result.Add(new IntermediateReference(placeholder.Identifier, placeholderGroupingPackageId!, "Owner"));
            }

            return result;
        }

        private IEnumerable<IIntermediateElement> CreatePlaceholderPackage(out Identifier? placeholderGroupingPackageId)
        {
            placeholderGroupingPackageId = null;

            var result = new List<IIntermediateElement>();

            if (_isCreatingPlaceholderPackage)
            {
                // This switch is to stop recursions caused by log traces
                return result;
            }

            // Only the first root object is used to name the grouping package; without a root, no
            // package is produced and the id stays null.
            var rootObject = SourceRepository.GetRootObjects().FirstOrDefault();
            if (rootObject == null)
            {
                return result;
            }

            var rootName = rootObject.GetPropertyValue(_rootNameProperty!, _map.MappingOptions.MappingNamespace, "");
            var rootId = rootObject.MetaInfo.GetInfoTag(Id) ?? rootObject.MetaInfo.GetInfoTag("id");

            // A fixed identifier keeps the top-level "Placeholders" model the same across all
            // converters and runs.
            var package = CreateObject(new Identifier("{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}"), "Placeholders", AllUmlTypes.Model, true);
            package.MetaInfo.AddOrUpdateInfoTag(_map.MappingOptions.ExternalTypeTag, "_placeholder");
            result.Add(package.ToIntermediateObject());
            TraceResult(package);

            // The grouping package id and name come from the root's id and name, so placeholders
            // from the same root share one package.
            placeholderGroupingPackageId = Placeholders.GetPlaceholderGroupingPackageId(rootId, rootName);

            var subPackage = CreateObject(placeholderGroupingPackageId, Placeholders.GetPlaceholderGroupingPackageName(rootId, rootName), AllUmlTypes.Package, true);
            subPackage.MetaInfo.AddOrUpdateInfoTag(_map.MappingOptions.ExternalTypeTag, "_placeholder");
            result.Add(subPackage.ToIntermediateObject());
            TraceResult(subPackage);

            result.Add(new IntermediateReference(
                placeholderGroupingPackageId,
                new Identifier("{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}"),
                "Owner"));

            return result;
        }
        
        /// <summary>
        /// Parses the external <paramref name="profileId"/> by searching in the profiles the profile
        /// and class matching the given <paramref name="profileId"/>.
        /// </summary>
        /// <param name="profileId">Id of profile and stereotype to be found by the expression {Namespace::Classname} or {Namespace::Stereotypename}.</param>
        /// <returns>The profile and the matching Class/Stereotype, or null.</returns>
        private ProfileMatch? ParseProfileIdentifier(string profileId)
        {
            // Braces are stripped and the text is split on "::"; at least three parts are needed.
            // For "A::B::c" the search key is "{A::B}", the first two parts.
            var splits = profileId.Trim('{', '}').Split("::", StringSplitOptions.RemoveEmptyEntries);
            if (splits.Length > 2)
            {
                var search = $"{{{splits[0]}::{splits[1]}}}";

                // GetObject is quite expensive, thus use Select here.
                var classOrStereotypeMatchingPattern = Profiles.Select(view => new ProfileMatch
                {
                    Profile = view,
                    TargetObject = view.GetObject(new Identifier(search))
                }).FirstOrDefault(static x => x.TargetObject != null);
                return classOrStereotypeMatchingPattern;
            }

            return null;
        }

        /// <summary>
        /// Pairs the first profile view that contains the class or stereotype with the object found
        /// there.
        /// </summary>
        private class ProfileMatch
        {
            public IModelView Profile = null!;
            public IReadOnlyIntermediateObject? TargetObject;
        }

        /// <summary>
        /// A reader with an empty model store, used only so the run-state converter can be
        /// constructed.
        /// </summary>
        private class EmptyModelReader : ReaderBase
        {
            public EmptyModelReader()
            {
                ModelStore = ModelStoreFactory.GetModelStore();
            }

            /// <summary>
            /// Requesting root identifiers from this reader is unexpected, so the call is logged as
            /// an error and yields nothing.
            /// </summary>
            public override IEnumerable<Identifier> GetRootIdentifiers()
            {
                _logger.Error("ToUmlMappingConverter.FakeReader.GetRootIdentifiers() - THIS MUST NOT HAPPEN !!!");
                return Enumerable.Empty<Identifier>();
            }
        }
    }
}
