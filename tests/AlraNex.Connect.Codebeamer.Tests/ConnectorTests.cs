using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Codebeamer.UniqueMint.Connector;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Addin;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace AlraNex.Connect.Codebeamer.Tests;

/// <summary>
/// The Codebeamer connector (009) as the add-in joins it, against the stand-in server.
/// </summary>
public class ConnectorTests(CodebeamerServerFixture server) : IClassFixture<CodebeamerServerFixture>
{
    private static readonly string EaModel = Path.Combine("models", "Model.qea");

    private CodebeamerOpenApiConnector Connector(int trackerId = 10, IMessageWriter output = null)
        => new(new CodebeamerApiSetting(Path.GetTempPath()) { ExternalId = trackerId.ToString(), EaConnectionString = EaModel }, server.Basic("admin", "admin"), messageWriter: output);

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

    private const string RequirementsPackage = "{6F1A2B3C-0000-4000-8000-000000000002}";
    private const string Mapping = @"<map><elementRules><elementRule>
          <matchingRule>
            <myumlProperty name='_objectType' value='Requirement' />
            <externalProperty name='_objectType' value='TrackerItem' />
          </matchingRule>
          <properties><property myuml='Name' external='3' /><property myuml='MyUmlExt:Body' external='80' /></properties>
        </elementRule></elementRules></map>";

    [Fact]
    public async Task Export_creates_the_package_requirements_in_EA_order_and_a_second_export_updates_them()
    {
        using var database = new EaDatabase();
        await SyncAsync(database, true);

        var items = await ItemsAsync();
        var login = Assert.Single(items, i => i.Name == "Login");
        Assert.Equal("A user logs in with name and password.", login.Description);
        Assert.Equal(Login, Assert.IsType<TextFieldValue>(Assert.Single(login.CustomFields)).Value);
        var children = await new CodebeamerRestApiClient(server.Basic("admin", "admin")).GetTrackerChildrenAsync(11);
        Assert.Equal(new[] { "First task", "Audit log", "Login", "Session timeout" }, children.Select(c => items.Single(i => i.Id == c.Id).Name));
        var link = new EALinkGenerator(EaModel, false).BuildEALink(Login);
        var associations = new AssociationApi(await server.Basic("admin", "admin").GetOpenApiConfigurationAsync());
        Assert.Contains(login.Id, await Task.WhenAll(Enumerable.Range(login.Id, 10).Select(async id =>
            await associations.GetAssociationAsync(id).ContinueWith(a => a.Status == TaskStatus.RanToCompletion && a.Result.Url == link ? a.Result.From.Id : 0))));

        database.Query($"UPDATE t_object SET Note = 'Name and password.' WHERE ea_guid = '{Login}'");
        await SyncAsync(database, true);

        items = await ItemsAsync();
        Assert.Equal(4, items.Count);
        Assert.Equal("Name and password.", items.Single(i => i.Id == login.Id).Description);
    }

    private const string Login = "{6F1A2B3C-0000-4000-8000-000000000010}";

    /// <summary>The sample's trace (Session timeout to Login) goes into the tracker's item choice field Traces (10004).</summary>
    private static readonly string LinkMapping = Mapping.Replace("</map>", @"<linkRules><linkRule><matchingRule>
            <myumlProperty name='_objectType' value='Dependency' /><externalProperty name='_linkField' value='10004' />
          </matchingRule></linkRule></linkRules></map>");

    [Fact]
    public async Task Export_with_a_link_rule_writes_the_trace_into_the_link_field_of_its_source_item()
    {
        using var database = new EaDatabase();
        await SyncAsync(database, true, LinkMapping);

        var items = await ItemsAsync();
        var traces = Assert.IsType<ChoiceFieldValue>(Assert.Single(items.Single(i => i.Name == "Session timeout").CustomFields, f => f.FieldId == 10004));
        Assert.Equal(items.Single(i => i.Name == "Login").Id, Assert.Single(traces.Values).Id);
    }

    [Fact]
    public async Task Export_reports_an_item_locked_by_another_user_and_still_writes_the_others()
    {
        using var database = new EaDatabase();
        await SyncAsync(database, true);
        var login = (await ItemsAsync()).Single(i => i.Name == "Login").Id;
        var bond = new CodebeamerRestApiClient(server.Basic("bond", "007"));
        await bond.LockAsync(login, TimeSpan.FromMinutes(5));

        database.Query("UPDATE t_object SET Note = Note || ' Changed.' WHERE Object_Type = 'Requirement'");
        var output = new Output();
        var result = await SyncAsync(database, true, output: output);
        await bond.UnLockAsync(login);

        Assert.True(result.ItemIsLocked);
        Assert.Contains(output, line => line.StartsWith($"Update: Login [Tasks, {login}] - Locked: ") && line.EndsWith("is locked by bond."));
        var items = await ItemsAsync();
        Assert.Equal("A user logs in with name and password.", items.Single(i => i.Id == login).Description);
        Assert.Equal(["Every login is logged. Changed.", "An idle session ends after 15 minutes. Changed."], items.Where(i => i.Name is "Audit log" or "Session timeout").OrderBy(i => i.Name).Select(i => i.Description));
    }

    private sealed class Output : System.Collections.Concurrent.ConcurrentQueue<string>, IMessageWriter
    {
        public void WriteOutput(string output, params object[] args) => Enqueue(output);
    }

    private async Task<List<TrackerItem>> ItemsAsync()
        => (await new TrackerItemApi(await server.Basic("admin", "admin").GetOpenApiConfigurationAsync()).FindTrackerItemsAsync("tracker.id IN (11)")).Items;

    /// <summary>
    /// An export (EA to tracker 11) or an import (tracker 10 to EA) of the sample's Requirements package, as the add-in runs them;
    /// the connector's result flags (set where an output takes its results).
    /// </summary>
    private async Task<ExternalSyncResult> SyncAsync(EaDatabase database, bool export, string mapping = Mapping, IMessageWriter output = null)
    {
        using var connector = Connector(export ? 11 : 10, output);
        using var ea = new EnterpriseArchitectWrapper(database.EaConnectionString, RequirementsPackage);
        await ea.LoadModelAsync();
        using var codebeamer = new CodebeamerWrapper(connector, mapping, RequirementsPackage);
        await codebeamer.LoadModelAsync(export, ea.Repository);
        ea.Migrate(codebeamer);
        if (export)
        {
            await codebeamer.TakeChangesFromAsync(ea.Facade, false);
            await codebeamer.SaveAsync();
        }
        else
        {
            await ea.TakeChangesFromAsync(codebeamer.Facade);
            await ea.SaveAsync();
        }
        return connector.SynchronisationResult;
    }

    [Fact]
    public async Task Import_creates_the_tracker_items_in_the_package_and_a_second_import_takes_a_change_and_marks_a_deletion()
    {
        using var database = new EaDatabase();
        await SyncAsync(database, false);

        Assert.Equal("Root requirement|The system shall start.|0", database.Query(
            "SELECT Name || '|' || Note || '|' || ParentID FROM t_object o JOIN t_objectproperties p ON p.Object_ID = o.Object_ID WHERE p.Property = 'cb_id' AND p.Value = '1000'"));
        Assert.Equal("Child A,Child B", database.Query("SELECT string_agg(Name, ',' ORDER BY Name) FROM t_object WHERE ParentID = (SELECT Object_ID FROM t_object WHERE Name = 'Root requirement')"));

        var api = new TrackerItemApi(await server.Basic("admin", "admin").GetOpenApiConfigurationAsync());
        await api.UpdateCustomFieldTrackerItemAsync(1000, new UpdateTrackerItemField { FieldValues = [new WikiTextFieldValue("The system shall start fast.", 80)] });
        await api.DeleteTrackerItemAsync(1002);
        await SyncAsync(database, false);

        Assert.Equal("The system shall start fast.", database.Query("SELECT Note FROM t_object WHERE Name = 'Root requirement'"));
        Assert.Equal("deleted", database.Query("SELECT Stereotype FROM t_object WHERE Name = 'Child B'"));
    }

    static ConnectorTests()
    {
        // The add-in's services name WPF types, which Mono lacks; its diagram images folder is in the user's settings.
        if (Type.GetType("Mono.Runtime") != null)
            WpfOnMono.WpfTypes.Register();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "cb-test-" + Guid.NewGuid().ToString("N")));
    }

    private const string Diagram = "{6F1A2B3C-0000-4000-8000-000000000040}";

    [Fact]
    public async Task Attach_diagrams_after_a_diagram_change_replaces_the_image_of_the_diagram_item_only()
    {
        using var database = new EaDatabase();
        var hashes = await ExportAsync(database, [], false);
        var before = await ItemsAsync();
        var diagram = Assert.Single(before, i => i.Name == "Requirements");
        Assert.StartsWith($"\\\\[!{Diagram}.png#", diagram.Description);
        var attachments = new TrackerItemsAttachmentApi(await server.Basic("admin", "admin").GetOpenApiConfigurationAsync());
        var image = Assert.Single((await attachments.GetTrackerItemAttachmentsAsync(diagram.Id)).Attachments);
        Assert.Equal(Diagram + ".png", image.Name);

        database.Query("UPDATE t_diagramobjects SET RectLeft = RectLeft + 50 WHERE Object_ID = 2");
        database.Query($"UPDATE t_object SET Note = 'Name and password.' WHERE ea_guid = '{Login}'");
        await ExportAsync(database, hashes, true);

        var after = await ItemsAsync();
        Assert.Equal(before.Where(i => i.Id != diagram.Id).Select(i => (i.Id, i.Version)), after.Where(i => i.Id != diagram.Id).Select(i => (i.Id, i.Version)));
        var newImage = Assert.Single((await attachments.GetTrackerItemAttachmentsAsync(diagram.Id)).Attachments);
        Assert.Equal((Diagram + ".png", true), (newImage.Name, newImage.Sha512 != image.Sha512));
        Assert.Equal($"\\\\[!{Diagram}.png#{newImage.Sha512.Substring(0, 32).ToUpperInvariant()}!]", after.Single(i => i.Id == diagram.Id).Description);
    }

    /// <summary>
    /// An export of the Requirements package with its diagram, as ConnectorBase runs it: diagram hashes against the stored
    /// ones, the changes, the changed diagrams' images (the add-in's extractor over the EA stand-in), the save. Returns the
    /// new hashes.
    /// </summary>
    private async Task<Dictionary<string, string>> ExportAsync(EaDatabase database, Dictionary<string, string> hashes, bool diagramsOnly)
    {
        var map = new Map(Mapping.Replace("</map>", DiagramMapping));
        var validation = map.ValidateMappingAssignments(true);
        validation.AddErrors(map.ValidateInternalTypes());
        Assert.True(validation.IsValid, validation.GetErrorMessage(true));
        using var services = Program.BuildServices(0);
        services.GetRequiredService<IAppHelperService>().SetEaRepository(database.Repository);
        var setting = new CodebeamerApiSetting(services.GetRequiredService<IPathProviderService>().DiagramImagesFolder) { ExternalId = "11", EaConnectionString = EaModel };
        using var ea = new EnterpriseArchitectWrapper(database.EaConnectionString, RequirementsPackage);
        await ea.LoadModelAsync();
        using var codebeamer = new CodebeamerWrapper(new CodebeamerOpenApiConnector(setting, server.Basic("admin", "admin")), Mapping.Replace("</map>", DiagramMapping), RequirementsPackage);
        await codebeamer.LoadModelAsync(true, ea.Repository);
        ea.Migrate(codebeamer);
        var newHashes = await ea.EvaluateDiagramChangesAsync(new PackageInfo(RequirementsPackage, hashes));
        await codebeamer.TakeChangesFromAsync(ea.Facade, diagramsOnly);
        await services.GetRequiredService<IDiagramImagesExtractor>().ExtractDiagramsAsync(codebeamer.Changes.Diagrams, default);
        await codebeamer.SaveAsync();
        return newHashes;
    }

    private const string DiagramMapping = @"<diagramRules><diagramRule>
          <matchingRule>
            <myumlProperty name='_objectType' value='ea_Diagram' />
            <externalProperty name='_objectType' value='TrackerItem' />
          </matchingRule>
          <properties><property myuml='Name' external='3' /></properties>
        </diagramRule></diagramRules></map>";

    private sealed record PackageInfo(string PackageGuid, Dictionary<string, string> DiagramObjects, string ProjectId = null) : IPackageBaseInfo;
}
