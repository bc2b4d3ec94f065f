using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Codebeamer.UniqueMint.Connector;
using AlraNex.Connect.Common.Mapping;
using Xunit;

namespace AlraNex.Connect.Codebeamer.Tests;

/// <summary>
/// The Codebeamer connector (009) as the add-in joins it, against the stand-in server.
/// </summary>
public class ConnectorTests(CodebeamerServerFixture server) : IClassFixture<CodebeamerServerFixture>
{
    private CodebeamerOpenApiConnector Connector(int trackerId = 10)
        => new(new CodebeamerApiSetting(Path.GetTempPath()) { ExternalId = trackerId.ToString(), EaConnectionString = "Model.eapx" }, server.Basic("admin", "admin"));

    [Fact]
    public async Task Import_loads_the_tracker_items_with_their_hierarchy()
    {
        using var connector = Connector();
        await connector.LoadAllDataAsync("{22222222-0000-0000-0000-000000000010}");

        var root = Assert.IsType<CodebeamerTracker>(connector.RootItem);
        Assert.Equal("Requirements", root.Name);
        var top = Assert.IsType<CodebeamerTrackerItem>(Assert.Single(root.Children));
        Assert.Equal("Root requirement", top.Name);
        Assert.Equal(new[] { "Child A", "Child B" }, top.Children.Select(c => c.Name).OrderBy(n => n));
    }

    [Fact]
    public async Task Mapping_validation_reports_a_mapped_field_the_tracker_lacks()
    {
        const string mapping = @"<map><elementRules><elementRule><matchingRule>
            <myumlProperty name='_objectType' value='Requirement' />
            <externalProperty name='_objectType' value='Requirement' />
            <externalProperty name='Status' value='Accepted' />
            <externalProperty name='Priority' value='High' />
          </matchingRule></elementRule></elementRules></map>";
        using var connector = Connector();
        using var validator = new CodeBeamerMappingValidator(connector);

        var result = await validator.ValidateMappingAsync(new Map(new MappingOptions(mapping, "CB", "CbType", "cb_id", "CreatedByCodeBeamerConversion"), new Dictionary<string, Func<string, string>>()), false);

        var error = Assert.Single(result.Value.Errors);
        Assert.Equal((MappingValidationResult.ErrorGroup.ItemExternalPropertyNotFound, "Priority"), (error.ErrorGroup, error.Name));
    }
}
