/*
 * Checks three import-side steps on views built in code. IntegrityCheck compares an imported view,
 * opened at the current view's revision and then changed, with the current one, limited by a
 * predicate to objects tagged CbType. ExternallyDeletedObjects compares an EA view and a server
 * view under their tracker packages, marks with the deleted stereotype what the server lacks, and
 * a second instance later removes that mark. MappingValidator checks a mapping's rules against
 * item types, lookups and link roles supplied by a subclass and a mocked connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Facade;
using Moq;
using Xunit;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>002: the integrity check after an import, marking externally deleted objects, and the mapping validator, on small models built here.</summary>
public class ImportCheckTests
{
    /// <summary>
    /// Identifier of the model named Placeholders; E3 is a class under it that becomes a package
    /// under the placeholder group.
    /// </summary>
    private const string PlaceholderRoot = "{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}";

    [Fact]
    public void IntegrityCheck_ReportsPackagesUnderNonPackagesAndPackageClassSwaps()
    {
        var repository = new IntermediateRepository("MyUml");
        var current = repository.GetView(repository.EmptyModel);
        TestModel.Add(current, "{Root}", "Package", "Root");
        TestModel.Add(current, "{E1}", "Class", "becomes package", "{Root}");
        TestModel.Add(current, "{E2}", "Package", "becomes class", "{Root}");
        TestModel.Add(current, PlaceholderRoot, "Model", "Placeholders");
        TestModel.Add(current, "{E3}", "Class", "placeholder", PlaceholderRoot);

        // The imported elements carry the external type tag, which is what the check is filtered by.
        var imported = repository.GetView(current.CurrentRevision);
        // Only objects with this tag pass the filter given to IntegrityCheck; PH has none.
        var external = ("CbType", "Item");
        TestModel.Add(imported, "{X}", "Class", "owner class", "{Root}", external);
        TestModel.Add(imported, "{PkgA}", "Package", "misplaced", "{X}", external);
        TestModel.Add(imported, "{PkgB}", "Package", "fine", "{Root}", external);
        TestModel.Add(imported, "{E1}", "Package", "becomes package", "{Root}", external);
        TestModel.Add(imported, "{E2}", "Class", "becomes class", "{Root}", external);
        TestModel.Add(imported, "{PH}", "Package", "placeholder group", PlaceholderRoot);
        TestModel.Add(imported, "{E3}", "Package", "placeholder", "{PH}", external);
        var rule = new MatchingRule();

        // The matching-rule dictionary is keyed by GUID, and PkgA's rule is handed back with its
        // problem.
        var problems = ImportIntegrityCheck.IntegrityCheck(imported, current, new Dictionary<string, MatchingRule> { ["{PkgA}"] = rule },
            o => o.MetaInfo.GetInfoTag("CbType") != null).ToList();

        // PkgA is a package owned by class X, so it is the one IncorrectOwner; PkgB under the Root
        // package gives none.
        var incorrectOwner = Assert.IsType<ImportIntegrityCheck.IncorrectOwner>(Assert.Single(problems, p => p is ImportIntegrityCheck.IncorrectOwner));
        Assert.Equal(("{PkgA}", "{X}", "owner class"), (incorrectOwner.Guid, incorrectOwner.OwnerGuid, incorrectOwner.OwnerName));
        Assert.Same(rule, incorrectOwner.MatchingRule);

        // E1 went from Class to Package and E2 the other way; E3 makes the same swap as E1 under
        // the placeholder root, yet is not among the changes.
        var typeChanges = problems.OfType<ImportIntegrityCheck.UnsupportedTypeChange>().OrderBy(p => p.Guid).ToList();
        Assert.Equal(new[] { "{E1}", "{E2}" }, typeChanges.Select(p => p.Guid));
        Assert.Equal((AllUmlTypes.Class, AllUmlTypes.Package), (typeChanges[0].FromType, typeChanges[0].ToType));
        Assert.Equal((AllUmlTypes.Package, AllUmlTypes.Class), (typeChanges[1].FromType, typeChanges[1].ToType));
    }

    [Fact]
    public void ExternallyDeletedObjects_MarksItemsAndConnectorsGoneFromTheServerAndUnmarksReturnedOnes()
    {
        var repository = new IntermediateRepository("MyUml");
        var ea = repository.GetView(repository.EmptyModel);
        // Both items sit in t_object and carry a cb_id, 1 for A and 2 for B.
        var table = ("EaTable", "t_object");
        TestModel.Add(ea, "{T}", "Package", "Tracker");
        TestModel.Add(ea, "{A}", "Class", "A", "{T}", table);
        TestModel.Add(ea, "{B}", "Class", "B", "{T}", table);
        foreach (var (id, cbId) in new[] { ("{A}", "1"), ("{B}", "2") })
        {
            ea.AddObject(ea.GetObject(id).AddOrUpdateTag("cb_id", cbId));
        }

        // A connector A -> B with its two ends, as the conversion builds it.
        TestModel.Add(ea, "{AB}", "Association", "", "{A}");
        ea.AddReference("{AB}", "Source", "{A}");
        ea.AddReference("{AB}", "Target", "{B}");
        // Each end is an EA_ConnectorEnd owned by the connector, pointing at its element through
        // ConnectedObject and at the connector through its owner group.
        foreach (var (end, element, owner) in new[] { ("{ABs}", "{A}", "SourceConnectorEndOwner"), ("{ABt}", "{B}", "TargetConnectorEndOwner") })
        {
            TestModel.Add(ea, end, "EA_ConnectorEnd", "", "{AB}");
            ea.AddReference(end, "ConnectedObject", element);
            ea.AddReference(end, owner, "{AB}");
        }

        // The server view holds the tracker and A only, so B counts as deleted externally.
        var server = repository.GetView(repository.EmptyModel);
        TestModel.Add(server, "{T}", "Package", "Tracker");
        TestModel.Add(server, "{A}", "Class", "A", "{T}");
        var eaFacade = UniqueMintFacadeFactory.CreateFacade(ea);
        var serverFacade = UniqueMintFacadeFactory.CreateFacade(server);

        // The last argument names the tag that holds the server id.
        var deleted = new ExternallyDeletedObjects(eaFacade, serverFacade, eaFacade.GetModelObject<IMyPackage>("{T}"), serverFacade.GetModelObject<IMyPackage>("{T}"), "cb_id");
        // Items are marked first, then connectors are detected and marked; AB, whose target end is
        // B, is the one connector reported.
        deleted.MarkDeletedItems();
        deleted.DetectDeletedConnectors();
        deleted.MarkDeletedConnectors();

        Assert.Equal(new[] { "{B}" }, deleted.DeletedItemGuids);
        Assert.Equal(new[] { "{AB}" }, deleted.DeletedConnectorGuids);
        const string deletedStereotype = "AlraNex Connect::deleted";
        Assert.True(eaFacade.GetModelObject<IMyNamedElement>("{B}").HasStereotype(deletedStereotype));
        Assert.True(eaFacade.GetModelObject<IMyNamedElement>("{AB}").HasStereotype(deletedStereotype));
        Assert.False(eaFacade.GetModelObject<IMyNamedElement>("{A}").HasStereotype(deletedStereotype));

        // B is back on the server: its mark goes.
        TestModel.Add(server, "{B}", "Class", "B", "{T}");
        // A new instance over the same views, after B was added to the server, takes the
        // stereotype off B again.
        new ExternallyDeletedObjects(eaFacade, serverFacade, eaFacade.GetModelObject<IMyPackage>("{T}"), serverFacade.GetModelObject<IMyPackage>("{T}"), "cb_id").MarkDeletedItems();
        Assert.Empty(eaFacade.GetModelObject<IMyNamedElement>("{B}").Stereotypes);
    }

    private const string MappingXml = @"<map>
  <elementRules>
    <elementRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Class' />
        <externalProperty name='_objectType' value='Requirement' />
        <externalProperty name='status' value='Open' />
      </matchingRule>
    </elementRule>
    <elementRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Class' />
        <externalProperty name='_objectType' value='Requirement' />
        <externalProperty name='status' value='Closed' />
      </matchingRule>
    </elementRule>
    <elementRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Class' />
        <externalProperty name='_objectType' value='Bug' />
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
    <linkRule>
      <matchingRule>
        <myumlProperty name='_objectType' value='Dependency' />
        <externalProperty name='_linkField' value='blocks' />
      </matchingRule>
    </linkRule>
  </linkRules>
</map>";

    [Fact]
    public async Task MappingValidator_ChecksRulesAgainstTheServersTypesLookupsAndLinkRoles()
    {
        var connector = new Mock<IApiConnector<int>>();
        // The server knows one link role, depends, so the blocks rule is reported.
        connector.Setup(c => c.GetAllLinkRolesAsync(It.IsAny<CancellationToken>())).ReturnsAsync(Result<HashSet<string>>.Ok(new HashSet<string> { "depends" }));
        using var validator = new TestMappingValidator(connector.Object);
        var map = new Map(new MappingOptions(MappingXml, "cb", "CbType", "cb_id", "CreatedByCb"), new Dictionary<string, Func<string, string>>());

        // Open is a value of lookup 7 and passes, Closed is not, and no Bug type exists.
        var result = await validator.ValidateMappingAsync(map, false);

        Assert.True(result.IsOk);
        var errors = result.Value.Errors.Select(e => (e.ErrorGroup, e.Name, Value: e.GetFormatedValue(""))).ToList();
        // Each value is followed by its line in MappingXml, counting the <map> line as 1: Closed
        // on 14, Bug on 20, blocks on 34; the missing link role falls in the same group as the
        // missing type.
        Assert.Equal(new[]
        {
            (MappingValidationResult.ErrorGroup.ItemExternalPropertyIsWrongLookupValue, "status", "Closed (Line:14)"),
            (MappingValidationResult.ErrorGroup.ItemExternalPropertyTypeMissing, "_objectType", "Bug (Line:20)"),
            (MappingValidationResult.ErrorGroup.ItemExternalPropertyTypeMissing, "_linkField", "blocks (Line:34)"),
        }, errors);

        // When link roles cannot be read, the whole result is an error instead of a list of
        // errors.
        connector.Setup(c => c.GetAllLinkRolesAsync(It.IsAny<CancellationToken>())).ReturnsAsync(Result<HashSet<string>>.Error("server down"));
        Assert.False((await validator.ValidateMappingAsync(map, false)).IsOk);
    }

    private sealed class TestMappingValidator(IApiConnector<int> connector) : MappingValidator<int>(connector)
    {
        /// <summary>
        /// Fixed server data: one item type, Requirement, whose status field uses lookup 7 with the
        /// values Open and Review.
        /// </summary>
        protected override Task<ExternalRuleValidator<int>> GetExternalRuleValidatorAsync(CancellationToken cancellationToken = default)
        {
            var requirement = new TestItemType { Name = "Requirement" };
            requirement.AddField(new ItemField<int>(3) { Name = "status", ServerName = "status", LookupTypeId = 7 });
            return Task.FromResult(new ExternalRuleValidator<int>(
                new Dictionary<string, IItemType<int>> { ["Requirement"] = requirement },
                new Dictionary<int, HashSet<string>> { [7] = new HashSet<string> { "Open", "Review" } }));
        }
    }

    private sealed class TestItemType() : ItemType<int>(1)
    {
        public override string ApiType => "trackers";
    }
}
