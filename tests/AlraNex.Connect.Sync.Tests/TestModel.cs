/*
 * Helpers shared by the sync tests. TestModel.Add fills a view with objects, RecordingWriter runs
 * the writer's preparation and confirmation and keeps the result instead of sending it, and
 * TestReaderData keeps a two-way id map that tests fill by hand.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Sorting;
using AlraNex.Connect.Common.ApiConnector.Writer;
using AlraNex.Connect.Common.Settings;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using Moq;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>Builds small models in a view: objects with a UML type, a name, info tags and an owner.</summary>
internal static class TestModel
{
    /// <summary>
    /// The info tags are added after UmlType, so a tag with the key "UmlType" updates that value.
    /// The name is stored as a MyUml property.
    /// </summary>
    public static IIntermediateObject Add(IModelView view, string id, string umlType, string name, Identifier owner = null, params (string Key, string Value)[] infoTags)
    {
        var builder = new IntermediateObjectBuilder(id);
        builder.MetaInfo.AddOrUpdateInfoTag("UmlType", umlType);
        foreach (var (key, value) in infoTags)
        {
            builder.MetaInfo.AddOrUpdateInfoTag(key, value);
        }

        builder.AddOrUpdateProperty("Name", "MyUml", name);
        var intermediateObject = builder.ToIntermediateObject();
        view.AddObject(intermediateObject);
        // Objects without an owner stay at the top of the view.
        if (owner != null)
        {
            view.SetOwner(id, owner);
        }

        return intermediateObject;
    }
}

/// <summary>An API writer that keeps the prepared tasks instead of sending them.</summary>
internal sealed class RecordingWriter(IReaderData<int> readerData, ApiWriter<int>.ConfirmChangesHandler confirm = null)
    : ApiWriter<int>(CreateConnector(), reader => reader, readerData, false, confirm, CancellationToken.None)
{
    /// <summary>
    /// This stays null until ExecuteTaskAsync has run.
    /// </summary>
    public PreparedWriteTasks Prepared { get; private set; }

    /// <summary>
    /// Only prepares and confirms the tasks and stores the result; no task reaches the connector.
    /// </summary>
    public override async Task ExecuteTaskAsync(IEnumerable<IWriteTask> tasks)
    {
        Prepared = await PrepareTasksAndConfirmChangesAsync(tasks, CancellationToken.None);
    }

    /// <summary>
    /// The mock answers only Settings, with default sort options. It is static because the base
    /// constructor call needs it.
    /// </summary>
    public static IApiConnector<int> CreateConnector()
    {
        var settings = new Mock<IApiSetting>();
        settings.Setup(s => s.SortOptions).Returns(new SortOptionConfiguration());
        var connector = new Mock<IApiConnector<int>>();
        connector.Setup(c => c.Settings).Returns(settings.Object);
        return connector.Object;
    }
}

internal sealed class TestReaderData(string rootGuid) : IReaderData<int>
{
    /// <summary>
    /// Map writes both dictionaries. For example, Map(1,"a") followed by Map(1,"b") maps 1 to "b"
    /// but leaves "a" mapped to 1.
    /// </summary>
    private readonly Dictionary<int, string> _externalToInternal = new();
    private readonly Dictionary<string, int> _internalToExternal = new();

    public string RootEAGuid => rootGuid;

    public IReadOnlyDictionary<int, string> ExternalToInternalIds => _externalToInternal;

    public IReadOnlyDictionary<string, int> InternalToExternalIds => _internalToExternal;

    public IApiConnector<int> ApiConnector => null;

    public void Map(int externalId, string internalId)
    {
        _externalToInternal[externalId] = internalId;
        _internalToExternal[internalId] = externalId;
    }

    public void MapExternalIdToEaGuid(int externalId, string internalId) => Map(externalId, internalId);

    /// <summary>
    /// Completes synchronously, so awaiting it adds no delay.
    /// </summary>
    public Task MapExternalIdToEaGuidAsync(int externalId, string internalId)
    {
        Map(externalId, internalId);
        return Task.CompletedTask;
    }
}
