/*
 * Runs the Codebeamer client libraries against the class fixture's server, with one test for each
 * kind of call. The calls cover reading projects, trackers and schema, creating and querying
 * items, updating fields, moving and ordering children, locks, attachments, associations, error
 * answers and throttling. Config builds a basic-auth OpenAPI configuration for a user. CreateAsync
 * makes a wiki-formatted item in the requirements tracker, optionally under a parent and with
 * custom fields. One fixture serves the whole class, so items made by one test remain on the
 * server for the others. Where the tracker's item count matters, the tests compare with totals
 * read in the same test.
 */
using System.Diagnostics;
using System.Text;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Authentication.Contracts;
using MelteBex.Components.Codebeamer.OpenApi.Api.Extension;
using MelteBex.Components.Codebeamer.OpenApi.Model.Extension;
using Newtonsoft.Json;
using Xunit;

namespace AlraNex.Connect.Codebeamer.Tests;

/// <summary>
/// The calls the Codebeamer connector makes, through the real client against the stand-in server.
/// </summary>
public class CodebeamerClientTests(CodebeamerServerFixture server) : IClassFixture<CodebeamerServerFixture>
{
    /// <summary>
    /// Tracker 10 holds the requirements; item 1000 is an existing item in it, used as a parent and
    /// as a read target.
    /// </summary>
    private const int Requirements = 10;
    private const int RootRequirement = 1000;

    /// <summary>
    /// Blocks on the async configuration with .Result so the configuration can be passed straight
    /// into the API constructors.
    /// </summary>
    private IOpenApiConfiguration Config(string user = "admin", string password = "admin")
        => server.Basic(user, password).GetOpenApiConfigurationAsync().Result;

    /// <summary>
    /// With parentId null the item has no parent and sits at the tracker's top level, as the move
    /// test later checks.
    /// </summary>
    private async Task<TrackerItem> CreateAsync(string name, int? parentId = null, List<AbstractFieldValue> customFields = null)
        => await new TrackerItemApi(Config()).CreateTrackerItemAsync(Requirements, new TrackerItem { Name = name, DescriptionFormat = DescriptionFormatEnum.Wiki, CustomFields = customFields }, parentId);

    [Fact]
    public async Task Reads_projects_trackers_schema_and_tracker_tree()
    {
        var projects = await new ProjectApi(Config()).GetProjectsAsync(0);
        var trackers = await new ProjectApi(Config()).GetTrackersAsync(projects.Single().Id, 0);
        Assert.Equal(new[] { "Requirements", "Tasks" }, trackers.Select(t => t.Name));

        // The schema is stored as JSON and read back (as the tracker info does): the subtypes survive both ways.
        var schema = await new TrackerApi(Config()).GetTrackerSchemaAsync(Requirements, 0);
        // Serializing and reading the schema back as a List<AbstractField> must keep each field's
        // concrete subtype, as the next two assertions check.
        var reread = JsonConvert.DeserializeObject<List<AbstractField>>(JsonConvert.SerializeObject(schema));
        var status = Assert.IsType<OptionChoiceField>(reread.Single(f => f.Name == "Status"));
        Assert.Equal(new[] { "New", "Accepted" }, status.Options.Select(o => o.Name));
        Assert.IsType<TextField>(reread.Single(f => f.Name == "ea_guid"));

        // The tree is read with bond's bearer token; flattenTree gives the tracker nodes as a flat
        // list whose texts are the tracker names.
        var tree = await new CodebeamerRestApiClient(server.Bearer("bond-token")).GetTrackerTreeByProjectAndWorkingSetIdAsync(1, flattenTree: true);
        Assert.Equal(new[] { "Requirements", "Tasks" }, tree.Select(t => t.Text));
    }

    [Fact]
    public async Task Created_item_is_read_back_and_found_by_cbql_queries()
    {
        var guid = Guid.NewGuid().ToString("B");
        // Field 10001 takes the GUID; the query below finds it as the tracker's ea_guid field.
        var created = await CreateAsync("Created by test", RootRequirement, new List<AbstractFieldValue> { new TextFieldValue(guid, 10001) });
        Assert.True(created.Id > 0);

        var read = await new TrackerItemApi(Config()).GetTrackerItemAsync(created.Id);
        Assert.Equal("Created by test", read.Name);
        Assert.Equal(RootRequirement, read.Parent.Id);
        Assert.Equal(guid, Assert.IsType<TextFieldValue>(read.CustomFields.Single()).Value);
        // The connector finds the value class by name from the "type" of the answer.
        var models = typeof(AbstractFieldValue).Assembly;
        // The class name is the models' assembly name + ".Model." + the value's Type; for example,
        // "TextFieldValue" resolves to typeof(TextFieldValue).
        Assert.Equal(typeof(TextFieldValue), models.GetType($"{models.GetName().Name}.Model.{read.CustomFields.Single().Type}"));
        Assert.Equal("admin", read.CreatedBy.Name);

        var api = new TrackerItemApi(Config());
        // The CbQL field is named with its tracker id as prefix, '10.ea_guid'.
        var byGuid = await api.FindTrackerItemsAsync($"'{Requirements}.ea_guid'='{guid}'");
        Assert.Equal(created.Id, byGuid.Items.Single().Id);
        // The last two arguments are page and page size (compare the call below), so this single
        // page of up to 50 holds both items and the total is 2.
        var byIds = await api.FindTrackerItemsAsync($"item.id IN ({RootRequirement},{created.Id})", null, null, 50);
        Assert.Equal(2, byIds.Total);
        // Page 2 of size 2 comes back full, so the tracker holds at least four items.
        var byTrackerPage2 = await api.FindTrackerItemsAsync($"tracker.id IN ({Requirements})", null, 2, 2);
        Assert.Equal(2, byTrackerPage2.Items.Count);

        // The REST client pages on its own until the total is reached.
        var all = await new CodebeamerRestApiClient(server.Basic("admin", "admin"), pageSize: 2).QueryTrackerItemsAsync($"tracker.id IN ({Requirements})");
        Assert.Equal(byTrackerPage2.Total, all.Count);
        Assert.Equal(all.Count, all.Select(i => i.Id).Distinct().Count());
    }

    [Fact]
    public async Task Updates_builtin_choice_and_custom_fields()
    {
        var item = await CreateAsync("Before update");
        // Field 3 is the name (read back as Name), field 7 the status with option 2 "Accepted",
        // and field 10002 an integer custom field.
        var update = new UpdateTrackerItemField
        {
            FieldValues = new List<AbstractFieldValue>
            {
                new TextFieldValue("After update", 3),
                new ChoiceFieldValue(new List<AbstractReference> { new ChoiceOptionReference(2, "Accepted", "ChoiceOptionReference") }, 7),
                new IntegerFieldValue(42, 10002),
            }
        };
        // The REST client answers with (success, message) instead of throwing; the message is
        // passed to Assert.True so that a failure shows it.
        var (success, message) = await new CodebeamerRestApiClient(server.Basic("admin", "admin")).UpdateFieldValuesAsync(item.Id, update);
        Assert.True(success, message);

        var read = await new TrackerItemApi(Config()).GetTrackerItemAsync(item.Id);
        Assert.Equal("After update", read.Name);
        Assert.Equal("Accepted", Assert.IsType<ChoiceOptionReference>(read.Status).Name);
        Assert.Equal(42, Assert.IsType<IntegerFieldValue>(read.CustomFields.Single(f => f.FieldId == 10002)).Value);
    }

    [Fact]
    public async Task Moves_items_and_keeps_the_order_of_children()
    {
        var parent = await CreateAsync("Parent");
        var first = await CreateAsync("First", parent.Id);
        var second = await CreateAsync("Second", parent.Id);
        var moved = await CreateAsync("Moved from the root");

        var exApi = new TrackerItemExApi(Config(), TimeSpan.FromMinutes(10));
        // Adding the root item as a child of parent also takes it off the tracker's top level, as
        // checked after the reorder.
        await exApi.AddChildToTrackerItemAsync(parent.Id, new TrackerItemRevision { Id = moved.Id });
        var order = new UpdateChildrenRequest();
        foreach (var id in new[] { moved.Id, second.Id, first.Id })
            order.Children.Add(new Itemref { id = id, type = "TrackerItemReference" });
        // Replacing the children sets the order to moved, second, first; the answer counts 3
        // children.
        IChildrenResult result = await exApi.ReplaceChildrenOfTrackerItemAsync(parent.Id, order);
        Assert.Equal(3, result.total);

        // Page size 2 with three children makes the children query fetch a second page.
        var rest = new CodebeamerRestApiClient(server.Basic("admin", "admin"), pageSize: 2);
        var children = await rest.GetTrackerItemChildrenAsync(parent.Id);
        Assert.Equal(new[] { moved.Id, second.Id, first.Id }, children.Select(c => c.Id));
        Assert.DoesNotContain(moved.Id, (await rest.GetTrackerChildrenAsync(Requirements)).Select(c => c.Id));

        // Back to the tracker root, put first there.
        await exApi.AddChildToTrackerAsync(Requirements, new TrackerItemRevision { Id = moved.Id });
        var rootOrder = new UpdateChildrenRequest();
        rootOrder.Children.Add(new Itemref { id = moved.Id, type = "TrackerItemReference" });
        // Only the moved item is listed in the new root order, and the check below expects it
        // first among the tracker's children.
        await exApi.ReorderChildrenOfTrackerAsync(Requirements, rootOrder);
        Assert.Equal(moved.Id, (await rest.GetTrackerChildrenAsync(Requirements)).First().Id);
        // Once back at the tracker root, the item has no parent.
        Assert.Null((await new TrackerItemApi(Config()).GetTrackerItemAsync(moved.Id)).Parent);
    }

    [Fact]
    public async Task Locked_item_refuses_updates_of_other_users_until_unlocked()
    {
        var item = await CreateAsync("Locked");
        var owner = new CodebeamerRestApiClient(server.Basic("admin", "admin"));
        var other = new CodebeamerRestApiClient(server.Bearer("bond-token"));
        var update = new UpdateTrackerItemField { FieldValues = new List<AbstractFieldValue> { new TextFieldValue("Changed by bond", 3) } };

        // Admin locks the item for 30 minutes; bond, using a bearer token, then sees the lock and
        // admin as its holder.
        Assert.True((await owner.LockAsync(item.Id, TimeSpan.FromMinutes(30))).success);
        var (exists, lockInfo) = await other.GetLockInfoAsync(item.Id);
        Assert.True(exists);
        Assert.Equal("admin", lockInfo.User.Name);

        // While the lock holds, bond's update fails with a message naming admin, and bond cannot
        // unlock the item either.
        var (success, message) = await other.UpdateFieldValuesAsync(item.Id, update);
        Assert.False(success);
        Assert.Contains("locked by admin", message);
        Assert.False((await other.UnLockAsync(item.Id)).success);

        // Only the owner's unlock clears the lock, after which bond's update goes through.
        Assert.True((await owner.UnLockAsync(item.Id)).success);
        Assert.False((await other.GetLockInfoAsync(item.Id)).exists);
        Assert.True((await other.UpdateFieldValuesAsync(item.Id, update)).success);
    }

    [Fact]
    public async Task Attaches_finds_and_deletes_a_file()
    {
        var item = await CreateAsync("With attachment");
        var api = new TrackerItemsAttachmentApi(Config());
        // A unique temporary name keeps runs apart; the finally block removes the file even when
        // an assertion fails.
        var path = Path.Combine(Path.GetTempPath(), $"cb-test-{Guid.NewGuid():N}.txt");
        File.WriteAllText(path, "diagram image bytes");
        try
        {
            List<Attachment> uploaded;
            using (var stream = File.OpenRead(path))
                uploaded = await api.UploadTrackerItemAttachmentAsync(item.Id, stream);
            var name = Path.GetFileName(path);
            // The attachment takes the uploaded file's name, which the name lookup below uses.
            Assert.Equal(name, uploaded.Single().Name);

            var found = await api.GetTrackerItemAttachmentsAsync(item.Id, name);
            Assert.Equal(uploaded.Single().Id, found.Attachments.Single().Id);

            await api.DeleteTrackerItemAttachmentAsync(item.Id, uploaded.Single().Id);
            Assert.Empty((await api.GetTrackerItemAttachmentsAsync(item.Id)).Attachments);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public async Task Associates_two_items()
    {
        var from = await CreateAsync("From");
        var to = await CreateAsync("To");
        var api = new AssociationApi(Config());
        // The association uses type 9 with a "trace" description; reading it back checks both
        // ends' ids and the reference type.
        var created = await api.CreateAssociationAsync(new Association
        {
            From = new TrackerItemReference(from.Id), To = new TrackerItemReference(to.Id),
            Type = new AssociationTypeReference(9, null, "AssociationTypeReference"), Description = "trace",
        });
        var read = await api.GetAssociationAsync(created.Id);
        Assert.IsType<TrackerItemReference>(read.From);
        Assert.Equal((from.Id, to.Id), (read.From.Id, read.To.Id));
    }

    [Fact]
    public async Task Error_answers_become_api_exceptions_with_status_and_message()
    {
        // A wrong password makes the generated API throw an ApiException with code 401.
        var unauthorized = await Assert.ThrowsAsync<ApiException>(() => new ProjectApi(Config("admin", "wrong")).GetProjectsAsync());
        Assert.Equal(401, unauthorized.ErrorCode);
        // throwException: true makes the REST client throw; with a bearer token the server does
        // not accept, the code is 401 and the message starts with "Unauthorized".
        var rest401 = await Assert.ThrowsAsync<ApiException>(() => new CodebeamerRestApiClient(server.Bearer("stale-token")).GetTrackerAsync(Requirements, throwException: true));
        Assert.Equal(401, rest401.ErrorCode);
        Assert.StartsWith("Unauthorized", rest401.Message);

        var notFound = await Assert.ThrowsAsync<ApiException>(() => new TrackerItemApi(Config()).GetTrackerItemAsync(987654));
        Assert.Equal(404, notFound.ErrorCode);
        Assert.Contains("Tracker item is not found.", (string)notFound.ErrorContent);
        // TrackerItemExistsAsync answers false for a missing id, where GetTrackerItemAsync throws
        // 404.
        Assert.False(await new CodebeamerRestApiClient(server.Basic("admin", "admin")).TrackerItemExistsAsync(987654));
        // Tracker 99 does not exist, so creating an item in it is answered with 404.
        var noTracker = await Assert.ThrowsAsync<ApiException>(() => new TrackerItemApi(Config()).CreateTrackerItemAsync(99, new TrackerItem { Name = "x" }));
        Assert.Equal(404, noTracker.ErrorCode);
    }

    [Fact]
    public async Task Too_many_requests_are_retried_after_the_time_the_server_names()
    {
        // The user "limited" may send 2 requests per second.
        var api = new TrackerItemApi(Config("limited", "limited"));
        await api.GetTrackerItemAsync(RootRequirement);
        // Waiting just over a second gives the burst below a fresh allowance.
        await Task.Delay(1100);
        // Three parallel requests against a limit of two: exactly one gets 429, with Retry-After
        // "1", and the others succeed.
        var answers = await Task.WhenAll(Enumerable.Range(0, 3).Select(async _ =>
        {
            try
            {
                await api.GetTrackerItemAsync(RootRequirement);
                return null;
            }
            catch (ApiException e)
            {
                return e;
            }
        }));
        IApiException throttled = answers.OfType<ApiException>().Single();
        Assert.Equal(429, throttled.ErrorCode);
        Assert.Equal("1", throttled.Headers["Retry-After"].First());

        await Task.Delay(1100);
        // The stopwatch times three sequential calls through ApiCall.ExecuteAsync, which retries
        // the one throttled call after the server's Retry-After.
        var watch = Stopwatch.StartNew();
        var items = new List<TrackerItem>();
        for (var i = 0; i < 3; i++)
            items.Add(await ApiCall.ExecuteAsync(() => api.GetTrackerItemAsync(RootRequirement)));
        Assert.All(items, item => Assert.Equal(RootRequirement, item.Id));
        // One wait of the second the server named, not the default of 10 seconds.
        Assert.InRange(watch.Elapsed, TimeSpan.FromSeconds(0.9), TimeSpan.FromSeconds(5));
    }
}
