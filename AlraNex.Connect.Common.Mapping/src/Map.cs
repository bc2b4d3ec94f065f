/*
 * Loads a set of mapping rules from XML and uses them to translate model objects between the UML
 * side and an external item-type system in both directions. Rules come in three ordered lists
 * (element, link, diagram). Each rule pairs MyUml-side constraints with external-side constraints
 * plus property mappings. The XML constructors parse the text, and the options constructor also
 * attaches value converters and the options that the lookup methods need. Validation methods
 * report duplicate, missing or unknown rule entries, and ValidateXml checks the raw text against
 * an embedded schema. The GetMapping methods walk the rules in order and return the first rule
 * whose constraints all hold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.DiagramInterchange;
using MelteBex.DataModels.UniqueMint.ModelTyping;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;

namespace AlraNex.Connect.Common.Mapping;

[XmlRoot("map")]
public class Map : IMap
{
    /// <summary>
    /// Local name the root element must have before the constructor reads any rules from the
    /// document.
    /// </summary>
    private const string MapRootElement = "map";

    /// <summary>
    /// Element name of the flat rule form, in which rules sit directly under the root and are
    /// sorted into sections by content rather than by wrapper element.
    /// </summary>
    private const string MappingRuleElement = "mappingRule";
    private const string ElementRuleElement = "elementRule";
    private const string ElementRulesElement = "elementRules";
    private const string LinkRuleElement = "linkRule";
    private const string LinkRulesElement = "linkRules";
    private const string DiagramRuleElement = "diagramRule";
    private const string DiagramRulesElement = "diagramRules";

    /// <summary>
    /// Reserved property names that rules use as matching keys rather than as ordinary mapped
    /// properties; the lookup methods compare rule entries against these by exact string equality.
    /// </summary>
    public static readonly string ObjectType = "_objectType";
    public static readonly string DiagramType = "_diagramType";
    public static readonly string ExtendedDiagramType = "_extendedDiagramType";
    public static readonly string Stereotype = "_stereotype";
    public static readonly string LinkField = "_linkField";
    public static readonly string ExternalTypeLink = "_link";

    /// <summary>
    /// Built once per type and shared by every ToXmlString call.
    /// </summary>
    private static XmlSerializer s_xml = new XmlSerializer(typeof(Map));
    /// <summary>
    /// The embedded schema is read on the first ValidateXml call and then reused.
    /// </summary>
    private static Lazy<XmlSchemaSet> s_schemaSet = new(SchemaSet);

    /// <summary>
    /// Diagram type names that a _diagramType entry in a diagram rule must match; filled from the
    /// DiagramTypes enum by the constructor.
    /// </summary>
    private readonly HashSet<string> supportedDiagramTypesSet;
    /// <summary>
    /// Field names that an external item type must provide for export; checked by
    /// ValidateMappedExportFieldTypes.
    /// </summary>
    private readonly string[] requiredExportItemTypeFieldNames;

    private readonly IMappingOptions mappingOptions;

    /// <summary>
    /// Rebuilt as a new list on every access, in element, link, diagram order; Union drops rules
    /// that compare equal and keeps the first occurrence.
    /// </summary>
    [XmlIgnore]
    public List<MappingRule> MappingRules =>
        ElementRules.Union(LinkRules).Union(DiagramRules).ToList();

    [XmlArray(ElementRulesElement)]
    [XmlArrayItem(ElementRuleElement)]
    public List<MappingRule> ElementRules { get; } = new List<MappingRule>();

    [XmlArray(LinkRulesElement)]
    [XmlArrayItem(LinkRuleElement)]
    public List<MappingRule> LinkRules { get; } = new List<MappingRule>();

    [XmlArray(DiagramRulesElement)]
    [XmlArrayItem(DiagramRuleElement)]
    public List<MappingRule> DiagramRules { get; } = new List<MappingRule>();

    [XmlIgnore]
    public IMappingOptions MappingOptions => mappingOptions;

    /// <summary>
    /// Every other constructor chains here, so the diagram type set and required field names exist
    /// whichever constructor is used; mappingOptions stays null on this path.
    /// </summary>
    public Map()
    {
        supportedDiagramTypesSet = new HashSet<string>(EnumerateSupportedMyUmlDiagramTypes());

        requiredExportItemTypeFieldNames = [ "ea_guid", "my_uml_type" ];
    }

    /// <summary>
    /// Parses the mapping text and fills the rule lists; a root element with another name leaves
    /// all three lists empty without raising an error, while malformed XML makes XDocument.Parse
    /// throw.
    /// </summary>
    public Map(string xmlContent)
        : this()
    {
        // Line info is kept on the elements handed to MappingRule.
        XDocument? doc = XDocument.Parse(xmlContent, LoadOptions.PreserveWhitespace | LoadOptions.SetLineInfo);
        if (doc?.Root != null && doc.Root.Name.LocalName == MapRootElement)
        {
            List<XElement> mappingRuleElements = doc.Root.Elements(MappingRuleElement).ToList();
            // The flat form takes precedence: when any mappingRule child exists, the sectioned
            // wrappers are not read at all.
            if (mappingRuleElements.Any())
            {
                // A flat rule becomes a link rule when any descendant has name="_linkField", and
                // an element rule otherwise, so the two filters split the rules with no overlap;
                // the flat form never yields diagram rules.
                ElementRules.AddRange(mappingRuleElements.Where(e => !e.Descendants().Any(x => x.Attribute("name")?.Value == LinkField)).Select(e => new MappingRule(e, MappingSection.Element)));
                LinkRules.AddRange(mappingRuleElements.Where(e => e.Descendants().Any(x => x.Attribute("name")?.Value == LinkField)).Select(e => new MappingRule(e, MappingSection.Link)));
            }
            else
            {
                // Sectioned form: each wrapper's children go into the matching list in document
                // order, and that order later decides which rule wins a lookup.
                ElementRules.AddRange(doc.Root.XPathSelectElements($"{ElementRulesElement}/{ElementRuleElement}").Select(e => new MappingRule(e, MappingSection.Element)));
                LinkRules.AddRange(doc.Root.XPathSelectElements($"{LinkRulesElement}/{LinkRuleElement}").Select(e => new MappingRule(e, MappingSection.Link)));
                DiagramRules.AddRange(doc.Root.XPathSelectElements($"{DiagramRulesElement}/{DiagramRuleElement}").Select(e => new MappingRule(e, MappingSection.Diagram)));
            }
        }
    }

    /// <summary>
    /// Needed before GetMappingToMyUml, GetMappingToMyUmlLink and the Association branch of
    /// GetMappingFromMyUml can use MappingOptions.
    /// </summary>
    public Map(IMappingOptions mappingOptions, IDictionary<string, Func<string, string>> valueConverters)
        : this(mappingOptions.MappingString)
    {
        this.mappingOptions = mappingOptions;

        // ToList takes a snapshot first, because MappingRules builds a new union list on each
        // access.
        foreach (PropertyItem externalPropertyItem in MappingRules.SelectMany(m => m.Properties).ToList())
        {
            // TryGetValue writes to the field through out, so a property whose MyUmlName has no
            // converter ends up with a null ValueConverter.
            valueConverters.TryGetValue(externalPropertyItem.MyUmlName, out externalPropertyItem.ValueConverter);
        }
    }

    /// <summary>
    /// Writes only the three sectioned lists, because MappingRules and MappingOptions are
    /// XmlIgnore; a map loaded from the flat form is therefore written back in sectioned form.
    /// </summary>
    public string ToXmlString()
    {
        using (StringWriter sw = new StringWriter())
        {
            s_xml.Serialize(sw, this);
            // Reparsed so the schemaLocation attribute can be added to the root before the text is
            // returned.
            XDocument xdoc = XDocument.Parse(sw.ToString());
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            xdoc.Root?.Add(new XAttribute(xsi + "schemaLocation", "Mapping11.xsd"));
            return xdoc.ToString();
        }
    }

    /// <summary>
    /// Collects assignment errors in several passes. Each duplicate check groups entries inside a
    /// single rule, so the same name used in two different rules is not reported. The export flag
    /// changes which property key counts as a duplicate.
    /// </summary>
    public MappingValidationResult ValidateMappingAssignments(bool isExportMapping = false)
    {
        MappingValidationResult mappingValidationResult = new MappingValidationResult();

        // ExternalRules duplicated
        IEnumerable<MappingValidationResult.ErrorMulti> checkExternalProperties = MappingRules
            .SelectMany(m => m.MatchingRule.ExternalProperties.GroupBy(e => e.Name))
            .Where(e => e.Count() > 1)
            .Select(a => new MappingValidationResult.ErrorMulti(
                MappingValidationResult.ErrorGroup.ExternalRuleDuplicated, 
                a.Key, 
                a.Select(v => new MappingValidationResult.ValueRecord(v.Value, v.LineNumber))));
        // Example: a rule with two external entries named "status" yields one ErrorMulti keyed
        // "status" that lists both values and their line numbers.
        mappingValidationResult.AddErrors(checkExternalProperties);

        // MyUmlRules duplicated
        IEnumerable<MappingValidationResult.ErrorMulti> checkMyUmlProperties = MappingRules
            .SelectMany(m => m.MatchingRule.MyUmlProperties.GroupBy(e => e.Name))
            .Where(e => !e.Key.Equals(Stereotype))
            .Where(e => e.Count() > 1)
            .Select(a => new MappingValidationResult.ErrorMulti(
                MappingValidationResult.ErrorGroup.UmlRuleDuplicated, 
                a.Key, 
                a.Select(v => new MappingValidationResult.ValueRecord(v.Value, v.LineNumber))));
        // _stereotype is excluded above because a rule may require several stereotypes at once.
        mappingValidationResult.AddErrors(checkMyUmlProperties);

        // Missing _objectType rule
        IEnumerable<MappingValidationResult.ErrorSingle> missingObjectTypeErrors = MappingRules
            .Where(x => !x.MatchingRule.IsMappingRuleValid(x.Section, isExportMapping))
            .Select(x => new MappingValidationResult.ErrorSingle(
                MappingValidationResult.ErrorGroup.MissingObjectType, 
                ObjectType, 
                new MappingValidationResult.ValueRecord(ObjectType, x.MatchingRule.LineNumber)));
        // Whether a rule counts as valid for its section and direction is decided by
        // MatchingRule.IsMappingRuleValid; each failing rule gives one error at that rule's line.
        mappingValidationResult.AddErrors(missingObjectTypeErrors);

        // Export keys properties by external name, since each external field may be written only
        // once; import keys them by MyUml name in the else branch below.
        if (isExportMapping)
        {
            // Duplicates in ExternalRules
            IEnumerable<MappingValidationResult.ErrorMulti> externalTypePropertyNameDuplicated = MappingRules
                .SelectMany(m => m.Properties.GroupBy(e => e.ExternalName))
                .Where(e => e.Count() > 1)
                .Select(a => new MappingValidationResult.ErrorMulti(
                    MappingValidationResult.ErrorGroup.ExternalPropertyDuplicated, 
                    a.Key, 
                    a.Select(v => new MappingValidationResult.ValueRecord(v.MyUmlName, v.LineNumber))));
            mappingValidationResult.AddErrors(externalTypePropertyNameDuplicated);

            // Duplicated MyUml 'standard' attributes
            IEnumerable<MappingValidationResult.ErrorMulti> myUmlPropertyNameDuplicated = MappingRules
                .SelectMany(m => m.Properties.Where(e => e.MyUmlName.StartsWith('#')).GroupBy(e => e.MyUmlName))
                .Where(e => e.Count() > 1)
                .Select(a => new MappingValidationResult.ErrorMulti(
                    MappingValidationResult.ErrorGroup.UmlPropertyDuplicated, 
                    a.Key, 
                    a.Select(v => new MappingValidationResult.ValueRecord(v.ExternalName, v.LineNumber))));
            mappingValidationResult.AddErrors(myUmlPropertyNameDuplicated);
        }
        else
        {
            // Duplicates in parsed Properties
            IEnumerable<MappingValidationResult.ErrorMulti> propertyDuplicated = MappingRules
                .SelectMany(m => m.Properties.GroupBy(e => e.MyUmlName))
                .Where(e => e.Count() > 1)
                .Select(a => new MappingValidationResult.ErrorMulti(
                    MappingValidationResult.ErrorGroup.UmlPropertyDuplicated, 
                    a.Key, 
                    a.Select(v => new MappingValidationResult.ValueRecord(v.ExternalName, v.LineNumber))));
            mappingValidationResult.AddErrors(propertyDuplicated);
        }

        return mappingValidationResult;
    }

    /// <summary>
    /// True when the string converts to a UML type that has a MyUml interface type.
    /// </summary>
    private bool IsMyUmlTypeKnown(string type)
    {
        return type.ToUmlType().GetMyUmlInterfaceType() != null;
    }

    /// <summary>
    /// Runs the private per-rule checks over the matching rule of every section.
    /// </summary>
    public MappingValidationResult ValidateInternalTypes()
    {
        MappingValidationResult mappingValidationResult = new MappingValidationResult();

        mappingValidationResult.AddErrors(ValidateInternalTypes(MappingRules.Select(m => m.MatchingRule)));

        return mappingValidationResult;
    }

    /// <summary>
    /// Passes each rule's matching part to the supplied validator and gathers whatever errors it
    /// yields for the given direction.
    /// </summary>
    public MappingValidationResult ValidateExternalTypes(bool isExportMapping, IExternalRuleValidator externalRuleValidator)
    {
        MappingValidationResult mappingValidationResult = new MappingValidationResult();

        IEnumerable<MappingValidationResult.ErrorSingle> linkFieldUndefined = MappingRules
            .SelectMany(m => externalRuleValidator.Validate(m.MatchingRule, isExportMapping));

        mappingValidationResult.AddErrors(linkFieldUndefined);

        return mappingValidationResult;
    }

    /// <summary>
    /// Checks run in a fixed order, and continue stops at the first failure, so each rule produces
    /// at most one error. The missing-UML-property check must come first because the later checks
    /// assume at least one MyUml entry exists.
    /// </summary>
    private IEnumerable<MappingValidationResult.ErrorSingle> ValidateInternalTypes(IEnumerable<MatchingRule> rules)
    {
        foreach (MatchingRule rule in rules)
        {
            if (!rule.MyUmlProperties.Any()) // missing e.g. TypeName = MyUmlClass 
            {
                yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.MissingUmlProperty, rule.RuleSection.ToString(), new MappingValidationResult.ValueRecord("", rule.LineNumber));
                continue;
            }

            if (rule.MyUmlProperties.All(x => x.Name != ObjectType)) // missing e.g. TypeName = MyUmlClass 
            {
                yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.MissingObjectType, "TypeName", new MappingValidationResult.ValueRecord("", rule.LineNumber));
                continue;
            }

            // Example: _objectType = Class together with _objectType = Comment is ambiguous and
            // reported once as UmlRuleDuplicated.
            if (rule.MyUmlProperties.Count(x => x.Name == ObjectType) > 1) // ambiguous e.g. TypeName = MyUmlClass and TypeName = MyUmlComment
            {
                yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.UmlRuleDuplicated, "TypeName", new MappingValidationResult.ValueRecord("", rule.LineNumber));
                continue;
            }

            // The earlier checks leave exactly one _objectType entry, so this lookup never returns
            // null here.
            MyUmlPropertyItem? oMyUmlPropertyItem = rule.MyUmlProperties.FirstOrDefault(x => x.Name == ObjectType);
            string v = oMyUmlPropertyItem.Value;
            // These pseudo types have no matching UML type, so they skip the known-type lookup.
            if (v is not "#Aggregation" and not "#Composition" and not "#Any")
            {
                if (!IsMyUmlTypeKnown(oMyUmlPropertyItem.Value)) // does not point to a standard MyUmlType
                {
                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.UmlUndefined, oMyUmlPropertyItem.Name, new MappingValidationResult.ValueRecord(oMyUmlPropertyItem.Value, oMyUmlPropertyItem.LineNumber));
                    continue;
                }
            }

            if (rule.RuleSection == MappingSection.Diagram)
            {
                MyUmlPropertyItem? oDiagramType = rule.MyUmlProperties.FirstOrDefault(x => x.Name == DiagramType);
                // A diagram rule without _diagramType passes; only a value missing from
                // supportedDiagramTypesSet is reported.
                if (oDiagramType != null && !supportedDiagramTypesSet.Contains(oDiagramType.Value))
                {
                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.MissingUmlDiagramType, oDiagramType.Name, new MappingValidationResult.ValueRecord(oDiagramType.Value, oDiagramType.LineNumber));
                }
            }
        }
    }

	/// <summary>
	/// Lists the external types used by element and diagram rules that lack required export fields.
	/// Rules with no external _objectType, or one not found in typesByName, are skipped silently. A
	/// type used by two rules is reported once per rule.
	/// </summary>
	public MissingExportFieldType[] ValidateMappedExportFieldTypes<T>(IReadOnlyDictionary<string, IItemType<T>> typesByName)
    {
        List<MissingExportFieldType> missing = new List<MissingExportFieldType>();

        foreach (MatchingRule rule in MappingRules.Select(m => m.MatchingRule))
        {
            var section = rule.RuleSection;
            if (section != MappingSection.Element && section != MappingSection.Diagram)
            {
                continue;
            }

            var externalTypeName = rule.ExternalProperties.FirstOrDefault(x => x.Name == ObjectType);
            if (externalTypeName == null ||
                !typesByName.TryGetValue(externalTypeName.Value, out var type))
            {
                continue;
            }

            IItemField<T> dummy;
            List<string> notFound = new List<string>();
            foreach (string requiredField in requiredExportItemTypeFieldNames)
            {
                // Example: a type holding ea_guid but not my_uml_type produces
                // MissingExportFieldType(type.Name, ["my_uml_type"]).
                if (!type.TryGetFieldByName(requiredField, out dummy))
                {
                    notFound.Add(requiredField);
                }
            }
            if (notFound.Count > 0)
            {
                missing.Add(new MissingExportFieldType(type.Name, notFound.ToArray()));
            }
        }

        return missing.ToArray();
    }

    /// <summary>
    /// Mutates every rule that has a MyUml _objectType, so later GetMappingToMyUml calls must also
    /// match this added my_uml_type entry unless ignoreMyUmlType is set.
    /// </summary>
    public void ExtendMatchingRulesByExternalMyUmlType()
    {
        // for every rule with a MyUmlType add my_uml_type with the MyUmlType and its stereotypes
        foreach (MatchingRule rule in MappingRules.Select(m => m.MatchingRule))
        {
            string myUmlType = rule.MyUmlProperties.FirstOrDefault(x => x.Name == ObjectType)?.Value;

            if (string.IsNullOrEmpty(myUmlType))
            {
                continue;
            }

            // Stereotype values keep rule order and are placed after the type.
            IEnumerable<string> externalItemTypeStrings =
                rule.MyUmlProperties.Where(x => x.Name == Stereotype).Select(x => x.Value);

            // Example: _objectType Class with stereotypes A and B adds an Is constraint over the
            // values Class, A, B; since Is compares as a set, the io's my_uml_type value must hold
            // exactly those values.
            rule.ExternalProperties.Add(new ExternalPropertyItem()
            {
                Name = "my_uml_type",
                Value = ExternalPropertyItem.FormatMultiValue(
                    ExternalPropertyItem.MultiValueOperation.Is, 
                    externalItemTypeStrings.Prepend(myUmlType))
            });
        }
    }

    /// <summary>
    /// Reads the value of the MDGDgm key from the io's style tag. Example: a style of
    /// "X=1;MDGDgm=Foo::Bar;Y=2" yields "Foo::Bar". A missing tag or a missing key yields "".
    /// </summary>
    public static string GetExtendedDiagramType(IReadOnlyIntermediateObject io)
    {
        string style = io.Tags.FirstOrDefault(x => x.Name == "EA Specifics 1.0::StyleEx")?.Value ?? "";
        int idx = style.IndexOf("MDGDgm=", StringComparison.Ordinal);
        if (idx > -1)
        {
            // The search for the closing ';' starts after the key, so separators before the key
            // are not picked up.
            int endIdx = style.IndexOf(";", idx + 1, StringComparison.Ordinal);
            return style.Substring(idx + "MDGDgm=".Length, endIdx - idx - "MDGDgm=".Length);
        }

        return "";
    }

    /// <summary>
    /// Finds the first rule whose MyUml-side constraints all hold for io and returns its external
    /// type, external property values and property mappings. Constraint names other than the four
    /// reserved keys are ignored during matching. When no rule matches, a fresh default result is
    /// returned.
    /// </summary>
    public MappingFromResult GetMappingFromMyUml(IModelReader sourceRepository, IReadOnlyIntermediateObject io)
    {
        // rules to check depending on io type
        IEnumerable<MappingRule> rules = ElementRules.Union(DiagramRules).Union(LinkRules); // e.g. create diagram element maps to diagram
        string umlType = io.GetUmlTypeString();
        // An Association can stand for an external link or for an external item, so only one
        // section group is searched for it.
        if (umlType == "Association")
        {
            // distinction between links to map to table available in intermediateObject
            bool hasExternalTypeLink = io.MetaInfo.GetInfoTag(MappingOptions.ExternalTypeTag) == ExternalTypeLink;
            string eaTable = io.MetaInfo.GetInfoTag("EaTable");
            // Link rules are used when the io came from the connector table or is tagged as an
            // external link; otherwise only element and diagram rules are searched.
            rules = eaTable == "t_connector" || hasExternalTypeLink ? LinkRules : ElementRules.Union(DiagramRules);
        }

        // For a diagram deleted on the source side, the diagram type, extended diagram type and
        // stereotype constraints are skipped below, so only _objectType decides the match.
        bool isDiagramDeletedInEa = io.MetaInfo.IsDiagramDeletedInEa();
        string diagramType = io.MetaInfo.GetInfoTag("Diagram_Type");
        // Only ea_Diagram objects get an extended type, so for any other object a rule with a
        // non-empty _extendedDiagramType cannot match.
        string extendedDiagramType = umlType != "ea_Diagram" ? "" : GetExtendedDiagramType(io);
        // Materialised once, because every rule's stereotype check reads this list.
        var stereotypes = io.GetAllStereotypes(sourceRepository).ToList();
        foreach (MappingRule mappingRule in rules)
        {
            bool ruleFulfilled = true;

            foreach (MyUmlPropertyItem myUmlProperty in mappingRule.MatchingRule.MyUmlProperties)
            {
                if (myUmlProperty.Name == ObjectType) //  _objectType rule to match
                {
                    // #Any in the rule accepts any UML type.
                    if (myUmlProperty.Value == umlType || myUmlProperty.Value == "#Any") // value matches
                    {
                        continue;
                    }

                    ruleFulfilled = false;
                    break;
                }

                if (myUmlProperty.Name == DiagramType && !isDiagramDeletedInEa) // _diagramType rule to match
                {
                    if (myUmlProperty.Value == diagramType)
                    {
                        continue;
                    }

                    ruleFulfilled = false;
                    break;
                }

                if (myUmlProperty.Name == ExtendedDiagramType && !isDiagramDeletedInEa) // _extendedDiagramType rule to match
                {
                    if (myUmlProperty.Value == extendedDiagramType)
                    {
                        continue;
                    }

                    ruleFulfilled = false;
                    break;
                }

                if (myUmlProperty.Name == Stereotype && !isDiagramDeletedInEa) // _stereotype rule to match
                {
                    if (string.IsNullOrEmpty(myUmlProperty.Value)) // if no stereotype specified, none of the element's stereotypes is allowed to be
                    {
                        if (!stereotypes.Any())
                        {
                            continue;
                        }
                        ruleFulfilled = false;
                        break;
                    }

                    // Each _stereotype entry is checked separately, so a rule listing A and B
                    // needs both on the element, while extra stereotypes on the element are
                    // allowed.
                    if (stereotypes.Contains(myUmlProperty.Value)) // if a model element has any properties we are looking for in the mapping, the names need to align
                    {
                        continue;
                    }
                    ruleFulfilled = false;
                    break;
                }
            }

            if (ruleFulfilled) // if a rule has been fulfilled, return result with external type and mapped external attributes
            {
                // Found by name as a single entry, and may be null for element rules.
                ExternalPropertyItem? linkFieldProperty = mappingRule.MatchingRule.ExternalProperties
                    .FirstOrDefault(x => x.Name == LinkField);
                MappingFromResult result = new MappingFromResult()
                {
                    Exists = true,
                    ExternalType = mappingRule.MatchingRule.ExternalProperties
                        .Where(x => x.Name == ObjectType).Select(x => x.Value).FirstOrDefault(),
                    PropertyValues = mappingRule.MatchingRule.ExternalProperties
                        .Where(x => x.Name != ObjectType),
                    PropertyMappings = mappingRule.Properties,
                    LinkField = linkFieldProperty?.Value,
                    Stereotypes = mappingRule.MatchingRule.MyUmlProperties
                        .Where(x => x.Name == Stereotype).Select(x => x.Value),
                };
                if (linkFieldProperty != null)
                {
                    result.LinkIsReversed = linkFieldProperty.IsReverseDirection;
                }
                return result;
            }
        }

        return new MappingFromResult();
    }

    /// <summary>
    /// An empty or null required stereotype means the element must have no stereotypes; otherwise
    /// the mismatch is that the element lacks the required one.
    /// </summary>
    private bool IsStereotypeMismatch(IEnumerable<string> stereotypes, string stereotype)
    {
        if (string.IsNullOrEmpty(stereotype)) // if no stereotype specified, none of the element's stereotypes is allowed to be
        {
            return stereotypes.Any();
        }

        return !stereotypes.Contains(stereotype);
    }

    /// <summary>used for links from hrm using only the active element type and its stereotype</summary>
    public MappingFromResult GetMappingFromMyUmlLink(string objectType, List<string> stereotypes)
    {
        foreach (MappingRule mappingRule in LinkRules)
        {
            bool ruleFulfilled = true;

            foreach (MyUmlPropertyItem myUmlProperty in mappingRule.MatchingRule.MyUmlProperties)
            {
                if (myUmlProperty.Name == ObjectType) //  _objectType rule to match
                {
                    if (myUmlProperty.Value == objectType) // value matches
                    {
                        continue;
                    }

                    ruleFulfilled = false; // value mismatch
                    break;
                }

                if (myUmlProperty.Name == Stereotype && IsStereotypeMismatch(stereotypes, myUmlProperty.Value)) // _stereotype rule to match 
                {
                    ruleFulfilled = false;
                    break;
                }
            }

            if (ruleFulfilled)
            {
                // when a LinkField is specified, use it as a field reference in the next iteration step. 
                // need to specify in which direction the reference is going
                // special case: if we have a stereotype to link from, we cannot specify the direction by means of regarding model direction (the documentation field is the one declaring the direction, not the 'main' table)
                // -> use 'KeyLink/ParentLink/...(has no potential to be a field reference prefix) as the relevant direction indicator
                ExternalPropertyItem? linkFieldProperty = mappingRule.MatchingRule.ExternalProperties
                    .FirstOrDefault(x => x.Name == LinkField);
                MappingFromResult result =
                    new MappingFromResult()
                    {
                        Exists = true,
                        LinkField = linkFieldProperty?.Value,
                    };
                if (linkFieldProperty != null)
                {
                    result.LinkIsReversed = linkFieldProperty.IsReverseDirection;
                }
                return result;
            }
        }

        return new MappingFromResult();
    }

    /// <summary>
    /// Keeps the my_uml_type constraint added by ExtendMatchingRulesByExternalMyUmlType.
    /// </summary>
    public MappingToResult GetMappingToMyUml(IReadOnlyIntermediateObject io)
    {
        return GetMappingToMyUml(io, ignoreMyUmlType: false);
    }

    /// <summary>
    /// Reverse lookup: the first element or diagram rule whose external-side constraints all hold
    /// for io decides the UML type, stereotypes and property mappings. The empty result is returned
    /// when io or the options are missing, or when no rule matches.
    /// </summary>
    public MappingToResult GetMappingToMyUml(IReadOnlyIntermediateObject io, bool ignoreMyUmlType)
    {
        MappingToResult result = new MappingToResult();

        if (io == null || MappingOptions == null)
        {
            return result;
        }

        // The external type is read from the info tag named by the options, and each rule's
        // external _objectType must equal it.
        string externalType = io.MetaInfo.GetInfoTag(MappingOptions.ExternalTypeTag);

        foreach (MappingRule mappingRule in ElementRules.Union(DiagramRules)) // check in order as defined
        {
            bool ruleFulfilled = true;

            foreach (ExternalPropertyItem externalProperty in mappingRule.MatchingRule.ExternalProperties)
            {
                if (externalProperty.Name == ObjectType)
                {
                    if (externalProperty.Value == externalType) // value matches
                    {
                        continue;
                    }

                    ruleFulfilled = false; // value mismatch
                    break;
                }

                // With ignoreMyUmlType set, the my_uml_type constraint is skipped and every other
                // constraint is still checked.
                if (externalProperty.Name != "my_uml_type" || !ignoreMyUmlType)
                {
                    // A missing property reads as "", so a None constraint with an empty value
                    // matches it.
                    string propertyValue = io.GetPropertyValue(externalProperty.Name, MappingOptions.MappingNamespace, "");
                    // The operation decides which of the three checks below applies; an entry with
                    // no multi-value operation is compared as a plain string.
                    string[] values = externalProperty.GetMultiValue(out var operation).ToArray();

                    // assert value constraints
                    if (operation == ExternalPropertyItem.MultiValueOperation.None && propertyValue != externalProperty.Value)
                    {
                        ruleFulfilled = false;
                        break;
                    }

                    HashSet<string> propertyValues = ExternalPropertyItem.ParseValues(propertyValue).ToHashSet();
                    // Is needs the same set of values, ignoring order and repeats, unless the rule
                    // lists #Any. Example: rule Is {A,B} fails against {A,B,C}.
                    if (operation == ExternalPropertyItem.MultiValueOperation.Is &&
                        !values.Contains("#Any") &&
                        !propertyValues.SetEquals(values))
                    {
                        ruleFulfilled = false;
                        break;
                    }

                    // Has only needs every rule value to be present, so rule Has {A,B} passes
                    // against {A,B,C}.
                    if (operation == ExternalPropertyItem.MultiValueOperation.Has &&
                        values.Any(x => !propertyValues.Contains(x)))
                    {
                        ruleFulfilled = false;
                        break;
                    }
                }
            }

            if (ruleFulfilled) // if a rule has been fulfilled, return result with external type and mapped external attributes
            {
                result.Exists = true;
                result.UmlType = mappingRule.MatchingRule.MyUmlProperties
                    .Where(x => x.Name == ObjectType).Select(x => x.Value).FirstOrDefault();
                result.Stereotypes = mappingRule.MatchingRule.MyUmlProperties
                    .Where(x => x.Name == Stereotype).Select(x => x.Value);

                // special case -> we stored/read some data in a special way and need to interpret it accordingly
                if (result.UmlType == "#Any")
                {
                    result.UmlType = io.GetPropertyValue("my_uml_type", MappingOptions.MappingNamespace, "");

                    // get some sensible uml type instead of pseudo any uml type when stereotype is given
                    if (result.Stereotypes.Any())
                    {
                        // With stereotypes present the stored value holds several entries, and the
                        // type is the first one because ExtendMatchingRulesByExternalMyUmlType
                        // prepends it before the stereotypes; without stereotypes the raw value is
                        // kept.
                        var firstMyUmlType = ExternalPropertyItem.ParseValues(result.UmlType).ToArray();
                        result.UmlType = firstMyUmlType[0];
                    }
                }

                result.PropertyMappings = mappingRule.Properties;
                result.UsedMatchingRule = mappingRule.MatchingRule;
                return result;
            }
        }

        return result;
    }

    /// <summary>
    /// Maps an external field reference to the first link rule whose _linkField equals the field
    /// name. The result carries the UML type, stereotypes, the rule itself, and the direction taken
    /// from that _linkField entry.
    /// </summary>
    public MappingToResult GetMappingToMyUmlLink(IntermediateReference ir)
    {
        MappingToResult result = new MappingToResult();

        if (ir == null || MappingOptions == null)
        {
            return result;
        }

        string fieldName;
        if (String.IsNullOrEmpty(MappingOptions.FieldReferencePrefix))
        {
            fieldName = ir.GroupName;
        }
        else
        {
            // Drops as many leading characters as the prefix is long without comparing them.
            // Example: prefix "ref_" and GroupName "ref_Parent" give "Parent".
            fieldName = ir.GroupName.Substring(MappingOptions.FieldReferencePrefix.Length);
        }

        MappingRule? linkRule = LinkRules.FirstOrDefault(mr => mr.MatchingRule.ExternalProperties.Any(e => e.Name == LinkField && e.Value == fieldName));
        if (linkRule != null) // if a rule has been fulfilled, return result with external type and mapped external attributes
        {
            result.Exists = true;
            result.UmlType = linkRule.MatchingRule.MyUmlProperties
                .Where(x => x.Name == ObjectType).Select(x => x.Value).FirstOrDefault();
            result.Stereotypes = linkRule.MatchingRule.MyUmlProperties
                .Where(x => x.Name == Stereotype).Select(x => x.Value);
            result.UsedMatchingRule = linkRule.MatchingRule;
            result.LinkField = fieldName;
            // First cannot fail here, because the rule was selected for having such an entry; with
            // several _linkField entries, the first one supplies the direction, which need not be
            // the entry that matched.
            result.LinkIsReversed =
                linkRule.MatchingRule.ExternalProperties.First(x => x.Name == LinkField).IsReverseDirection;
            return result;
        }

        return result;
    }

    /// <summary>
    /// Factory for s_schemaSet: loads the embedded schema for elements that have no namespace.
    /// </summary>
    private static XmlSchemaSet SchemaSet()
    {
        XmlSchemaSet set = new XmlSchemaSet();
        using (StreamReader streamReader = OpenSchemaResource())
        {
            using (XmlTextReader xmlreader = new XmlTextReader(streamReader))
            {
                set.Add("", xmlreader);
                return set;
            }
        }
    }

    private static StreamReader OpenSchemaResource()
    {
        // We need to add the resource from the Namespace of this Class to the validation
        Assembly assembly = typeof(Map).Assembly;
        // The resource name is the assembly name plus ".Mapping11.xsd". Example: an assembly named
        // Foo.Bar needs a resource named Foo.Bar.Mapping11.xsd.
        return new StreamReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".Mapping11.xsd"));
    }

    /// <summary>
    /// Returns every message as text and never throws. A parse failure yields that single message
    /// and skips schema checking, while a valid document yields an empty list.
    /// </summary>
    public static IEnumerable<string> ValidateXml(string mappingString)
    {
        List<string> messages = new List<string>();

        XDocument doc;
        try
        {
            doc = XDocument.Parse(mappingString, LoadOptions.PreserveWhitespace | LoadOptions.SetLineInfo);
        }
        catch (Exception e)
        {
            messages.Add($"XML {XmlSeverityType.Error}: {e.Message}");
            return messages;
        }

        XmlSchemaSet set = s_schemaSet.Value;
        // Every schema event, warnings included, is collected with its severity, line and column;
        // the line info comes from SetLineInfo at parse time.
        doc.Validate(set, (o, e) => messages.Add($"XML {e.Severity}: Line {e.Exception.LineNumber}, col {e.Exception.LinePosition}: {e.Message}"));

        return messages;
    }

    /// <summary>
    /// Enum names used to check _diagramType values; every name is returned as is except
    /// UseCaseDiagram.
    /// </summary>
    private IEnumerable<string> EnumerateSupportedMyUmlDiagramTypes()
    {
        foreach (DiagramTypes value in Enum.GetValues<DiagramTypes>())
        {
            if (value == DiagramTypes.UseCaseDiagram)
            {
                yield return "Use Case"; // most likely an error in the xsd
            }
            else
            {
                yield return $"{value}";
            }
        }
    }
}
