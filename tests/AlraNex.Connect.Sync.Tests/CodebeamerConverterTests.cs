/*
 * Builds small UML views and converts them with FromUmlConverter, under the mapping shared with
 * MappingRuleTests, into server-side elements, then converts those back with ToUmlConverter,
 * checking types, owners, properties, stereotypes and how a dependency becomes a field reference
 * and back again. Each conversion step gathers what GetElements returns for a list of identifiers
 * and loads it into a fresh view through ViewOf. A second test uses an inline mapping whose UML
 * side is '#Any' to show an element's own UML type travelling in the my_uml_type property.
 */
using System.Collections.Generic;
using System.Linq;
using AlraNex.Connect.Codebeamer.UniqueMint.Converter;
using AlraNex.Connect.Common.Mapping;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;
using Xunit;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>011 over 003: EA's UML model converted into Codebeamer items by the mapping, and the items back into UML.</summary>
public class CodebeamerConverterTests
{
    private const string Mapping = MappingRuleTests.MappingXml;

    /// <summary>
    /// Creates a new "MyUml" repository with an empty view, adds every object, then each reference
    /// by source, group name and target; elements of any other kind are dropped.
    /// </summary>
    private static IModelView ViewOf(IEnumerable<IIntermediateElement> elements)
    {
        var repository = new IntermediateRepository("MyUml");
        var view = repository.GetView(repository.EmptyModel);
        var list = elements.ToList();
        list.OfType<IIntermediateObject>().ToList().ForEach(view.AddObject);
        list.OfType<IntermediateReference>().ToList().ForEach(r => view.AddReference(r.Source, r.GroupName, r.Target));
        return view;
    }

    [Fact]
    public void RequirementsAndTheirLink_BecomeItemsWithFieldsAndComeBackAsUml()
    {
        var eaView = ViewOf([]);
        TestModel.Add(eaView, "{T}", "Package", "Tracker", null, ("CbType", "Tracker"));
        // The stereotype is an object of its own, identified by its qualified name in braces; each
        // class points to it through a "Stereotype" reference.
        var stereotype = new IntermediateObjectBuilder("{Req::requirement}");
        stereotype.AddOrUpdateProperty("StereotypeFullQualifiedName", "MyUmlExt", "Req::requirement");
        eaView.AddObject(stereotype.ToIntermediateObject());
        foreach (var id in new[] { "{R1}", "{R2}" })
        {
            // The risk tag carries the id, so later checks can tell which item a value came from.
            eaView.AddObject(TestModel.Add(eaView, id, "Class", "Req " + id, "{T}").AddOrUpdateTag("Req::requirement::risk", "High " + id));
            eaView.AddReference(id, "Stereotype", "{Req::requirement}");
        }

        TestModel.Add(eaView, "{D}", "Dependency", "", "{R1}");
        eaView.AddReference("{D}", "Source", "{R1}");
        eaView.AddReference("{D}", "Target", "{R2}");

        // EA to server: an item with the mapped fields and the rule's status, the dependency a field reference.
        var fromUml = new FromUmlConverter(eaView, Mapping, null);
        var serverView = ViewOf(new[] { "{T}", "{R1}", "{R2}", "{D}" }.SelectMany(id => fromUml.GetElements(id)));
        var item = serverView.GetObject("{R1}");
        Assert.Equal("Requirement", item.MetaInfo.GetInfoTag("CbType"));
        // Values are read in the "CB" namespace; the status is the comma-joined "Open,Review" the
        // mapping gives.
        Assert.Equal(new[] { "Req {R1}", "High {R1}", "Open,Review" }, new[] { "summary", "risk", "status" }.Select(n => item.GetPropertyValue(n, "CB")));
        Assert.Equal("Tracker", serverView.GetObject("{T}").MetaInfo.GetInfoTag("CbType"));
        Assert.Equal("{T}", serverView.GetOwner("{R1}").Id);
        // The dependency shows up as exactly one reference in group "FieldReference_depends" from
        // R1 to R2.
        Assert.Equal("{R2}", Assert.Single(serverView.GetOutReferences("{R1}", "FieldReference_depends")).Target.Id);
        // A surrogate of EA is no item even where the rule matches.
        TestModel.Add(eaView, "{S}", "Class", "Surrogate", "{T}", ("IsSurrogate", "true"));
        eaView.AddReference("{S}", "Stereotype", "{Req::requirement}");
        Assert.Empty(fromUml.GetElements("{S}"));

        // Server to EA: the class with its name and tag, the field reference a dependency with two ends.
        var toUml = new ToUmlConverter(serverView, Mapping, false, new Dictionary<string, MatchingRule>(), null);
        var umlElements = new[] { "{T}", "{R1}", "{R2}" }.SelectMany(id => toUml.GetElements(id)).ToList();
        var umlView = ViewOf(umlElements);
        var requirement = umlView.GetObject("{R1}");
        Assert.Equal("Class", requirement.GetUmlTypeString());
        Assert.Equal("Req {R1}", requirement.GetPropertyValue("Name", "MyUml"));
        Assert.Equal("High {R1}", requirement.GetTagValue("Req::requirement::risk", null));
        Assert.Equal(new[] { "Req::requirement" }, requirement.GetAllStereotypes(umlView));
        Assert.Equal("{T}", umlView.GetOwner("{R1}").Id);
        // The field reference comes back as one Dependency object that two elements reference as
        // "Owner", its ends.
        var dependency = Assert.Single(umlElements.OfType<IIntermediateObject>(), o => o.GetUmlTypeString() == "Dependency");
        Assert.Equal(2, umlView.GetInReferences(dependency.Identifier, "Owner").Count());

        // And back: the created model package and connector ends are left out, the stereotyped class gives the same item and field reference.
        var back = new FromUmlConverter(umlView, Mapping, null);
        var again = umlElements.OfType<IIntermediateObject>().SelectMany(o => back.GetElements(o.Identifier)).ToList();
        // Only the three source ids come back, in this order, so ElementAt(1) is R1, whose
        // properties are compared by name with the first conversion's item.
        Assert.Equal(new[] { "{T}", "{R1}", "{R2}" }, again.OfType<IIntermediateObject>().Select(o => o.Identifier.Id));
        Assert.Equal(item.PropertyBag.OrderBy(p => p.Name), again.OfType<IIntermediateObject>().ElementAt(1).PropertyBag.OrderBy(p => p.Name));
        Assert.Single(again.OfType<IntermediateReference>(), r => r.GroupName == "FieldReference_depends" && r.Source.Id == "{R1}" && r.Target.Id == "{R2}");
    }

    [Fact]
    public void ARuleForAnyUmlTypeWritesTheObjectsOwnTypeWhichTheExportReadsBack()
    {
        const string anyMapping = @"<map><elementRules><elementRule><matchingRule>
            <myumlProperty name='_objectType' value='#Any' /><externalProperty name='_objectType' value='Requirement' />
          </matchingRule><properties><property myuml='Name' external='summary' /></properties></elementRule></elementRules></map>";
        var eaView = ViewOf([]);
        TestModel.Add(eaView, "{T}", "Package", "Tracker", null, ("CbType", "Tracker"));
        TestModel.Add(eaView, "{U}", "UseCase", "Log in", "{T}");

        var fromUml = new FromUmlConverter(eaView, anyMapping, null);
        var serverView = ViewOf(new[] { "{T}", "{U}" }.SelectMany(id => fromUml.GetElements(id)));
        // The rule matched a UseCase and stored that UML type in my_uml_type.
        Assert.Equal("UseCase", serverView.GetObject("{U}").GetPropertyValue("my_uml_type", "CB"));

        // Read back with true as the third argument, the element is a UseCase again.
        var back = new ToUmlConverter(serverView, anyMapping, true, new Dictionary<string, MatchingRule>(), null).GetElements("{U}");
        Assert.Equal("UseCase", back.OfType<IIntermediateObject>().First().GetUmlTypeString());
    }
}
