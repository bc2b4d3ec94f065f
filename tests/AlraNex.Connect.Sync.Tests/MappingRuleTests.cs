/*
 * Tests that a Map built from mapping XML finds rules in both directions and reports faulty rules.
 * External items carry their type in an info tag and their status as a property, while MyUml
 * objects live in a view with owners and a stereotype linked by reference. Each test builds its
 * own Map, so no state is shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlraNex.Connect.Common.Mapping;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using Xunit;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>003: mapping rules read from a mapping XML, applied to intermediate objects in both directions, and validated.</summary>
public class MappingRuleTests
{
    /// <summary>
    /// The same constant is passed to MappingOptions and used as the property namespace in
    /// ExternalItem, so the item's status is written under the namespace the map is configured
    /// with.
    /// </summary>
    private const string MappingNamespace = "cb";
    /// <summary>
    /// Also passed to both MappingOptions and ExternalItem, so the external type is stored in the
    /// info tag the map reads.
    /// </summary>
    private const string ExternalTypeTag = "CbType";

    /// <summary>
    /// Holds two element rules and one link rule. The Class rule needs both the object type and the
    /// stereotype on the MyUml side, and the type plus a status set on the external side. The
    /// Package rule has no property list, and the link rule matches the field "depends".
    /// </summary>
    internal const string MappingXml = @"<map>
  <elementRules>
    <elementRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Class' />
        <myumlProperty name='_stereotype' value='Req::requirement' />
        <externalProperty name='_objectType' value='Requirement' />
        <externalProperty name='status' value='=IS:Open,Review' />
      </matchingRule>
      <properties>
        <property myuml='Name' external='summary' />
        <property myuml='Req::requirement::risk' external='risk' />
      </properties>
    </elementRule>
    <elementRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Package' />
        <externalProperty name='_objectType' value='Folder' />
      </matchingRule>
    </elementRule>
  </elementRules>
  <linkRules>
    <linkRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Dependency' />
        <externalProperty name='_linkField' value='depends' />
      </matchingRule>
    </linkRule>
  </linkRules>
</map>";

    /// <summary>
    /// No value converters are registered. The last option is a prefix: together with the link
    /// rule's "depends" it gives the group "FieldReference_depends" used below.
    /// </summary>
    private static Map CreateMap(string xml) => new Map(new MappingOptions(xml, MappingNamespace, ExternalTypeTag, "cb_id", "CreatedByCb", "FieldReference_"), new Dictionary<string, Func<string, string>>());

    /// <summary>
    /// Every item gets the same fixed id, which does no harm because each call builds a separate
    /// object that is only passed to the map.
    /// </summary>
    private static IIntermediateObject ExternalItem(string type, string status)
    {
        var builder = new IntermediateObjectBuilder("{11111111-0000-0000-0000-000000000001}");
        builder.MetaInfo.AddOrUpdateInfoTag(ExternalTypeTag, type);
        // The status is one string. For example, "Review, Open" still holds both values the first
        // rule asks for.
        builder.AddOrUpdateProperty("status", MappingNamespace, status);
        return builder.ToIntermediateObject();
    }

    [Fact]
    public void ToUml_MatchesExternalTypeAndMultiValueRule()
    {
        var map = CreateMap(MappingXml);

        // "=IS:" needs the same set of values, in any order.
        var result = map.GetMappingToMyUml(ExternalItem("Requirement", "Review, Open"));
        // This is the first rule: its type and stereotype come from the MyUml side, and its
        // property mappings come back in the order they appear in the XML.
        Assert.True(result.Exists);
        Assert.Equal("Class", result.UmlType);
        Assert.Equal(new[] { "Req::requirement" }, result.Stereotypes);
        Assert.Equal(new[] { "Name", "Req::requirement::risk" }, result.PropertyMappings.Select(p => p.MyUmlName));
        Assert.Contains(result.PropertyMappings, p => p.MyUmlName == "Req::requirement::risk" && p.IsTaggedValue);

        // "Open" alone lacks "Review", so the set of values differs and no rule applies.
        Assert.False(map.GetMappingToMyUml(ExternalItem("Requirement", "Open")).Exists);
        // The Folder rule sets no status condition, so an empty status still matches.
        Assert.Equal("Package", map.GetMappingToMyUml(ExternalItem("Folder", "")).UmlType);
        // No rule names the type "Bug".
        Assert.False(map.GetMappingToMyUml(ExternalItem("Bug", "Open")).Exists);

        // A link is matched by its field reference group.
        var link = map.GetMappingToMyUmlLink(new IntermediateReference("{A}", "{B}", "FieldReference_depends"));
        Assert.True(link.Exists);
        Assert.Equal("Dependency", link.UmlType);
    }

    [Fact]
    public void FromUml_MatchesUmlTypeAndStereotypeOfTheObjectInTheModel()
    {
        var map = CreateMap(MappingXml);
        // Package {P} owns {R} and {C}. The stereotype object with its qualified name is tied to
        // {R} only through the "Stereotype" reference, and that is how the map sees the stereotype
        // of {R}.
        var repository = new IntermediateRepository("MyUml");
        var view = repository.GetView(repository.EmptyModel);
        TestModel.Add(view, "{P}", "Package", "Folder");
        var requirement = TestModel.Add(view, "{R}", "Class", "Requirement", "{P}");
        var plainClass = TestModel.Add(view, "{C}", "Class", "Plain", "{P}");
        var stereotype = new IntermediateObjectBuilder("{Req::requirement}");
        stereotype.MetaInfo.AddOrUpdateInfoTag("UmlType", "Stereotype");
        stereotype.AddOrUpdateProperty("StereotypeFullQualifiedName", "MyUmlExt", "Req::requirement");
        view.AddObject(stereotype.ToIntermediateObject());
        view.AddReference("{R}", "Stereotype", "{Req::requirement}");

        var fromRequirement = map.GetMappingFromMyUml(view, requirement);
        Assert.True(fromRequirement.Exists);
        Assert.Equal("Requirement", fromRequirement.ExternalType);
        // Only "status" is listed, while the type comes back as ExternalType.
        Assert.Equal(new[] { "status" }, fromRequirement.PropertyValues.Select(p => p.Name));

        // The rule asks for the stereotype, so a class without it maps to nothing.
        Assert.False(map.GetMappingFromMyUml(view, plainClass).Exists);
        Assert.Equal("Folder", map.GetMappingFromMyUml(view, view.GetObject("{P}")).ExternalType);
    }

    [Fact]
    public void Validation_ReportsWrongRulesWithTheirLines()
    {
        const string wrongXml = @"<map>
  <elementRules>
    <elementRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Klass' />
        <externalProperty name='_objectType' value='Requirement' />
      </matchingRule>
    </elementRule>
    <elementRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Class' />
        <externalProperty name='status' value='Open' />
        <externalProperty name='status' value='Closed' />
      </matchingRule>
    </elementRule>
  </elementRules>
</map>";
        var map = CreateMap(wrongXml);

        var assignments = map.ValidateMappingAssignments(false);
        Assert.Contains(assignments.Errors, e => e.ErrorGroup == MappingValidationResult.ErrorGroup.ExternalRuleDuplicated && e.Name == "status");
        // This error comes from the second rule, which gives no external _objectType.
        Assert.Contains(assignments.Errors, e => e.ErrorGroup == MappingValidationResult.ErrorGroup.MissingObjectType);

        var internalTypes = map.ValidateInternalTypes();
        // Only "Klass" is unknown, because "Class" in the second rule is accepted.
        var undefined = Assert.Single(internalTypes.Errors);
        Assert.Equal(MappingValidationResult.ErrorGroup.UmlUndefined, undefined.ErrorGroup);
        // The formatted value adds the XML line of the faulty entry, which is 5 as counted above.
        Assert.Equal("Klass (Line:5)", undefined.GetFormatedValue(undefined.Name));

        Assert.Empty(CreateMap(MappingXml).ValidateInternalTypes().Errors);
        Assert.Contains("ObjectType rule is missing", assignments.GetErrorMessage(false));
    }
}
