/*
 * Builds an intermediate model of a codebeamer project for a model reader. The first enumeration
 * of GetRootIdentifiers, under a lock, loads all data through the API connector, adds the root
 * item and then each tracker item recursively to the model store while collecting Owner and
 * relation references, and finally turns those references into store references in parallel. Item
 * ids are mapped to guids and references are gathered during the item walk, and both are used only
 * after it finishes. Later enumerations skip loading and yield the cached root identifier.
 */
using System.Collections.Concurrent;
using Flurl.Http;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using AlraNex.Connect.Common.ApiConnector.Reader;
using AlraNex.Connect.Common.Extensions;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Contracts.ObjectStore;
using NLog;
using Nito.AsyncEx;
using System.Collections;
using System.Diagnostics;
using Identifier = MelteBex.DataModels.UniqueMint.MetaData.Identifier;


namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter;

public class Reader : ApiReader<int>, IModelReader
{
    /// <summary>
    /// A new metadata object is built on every read, labelled with the current ExternalId from the
    /// setting.
    /// </summary>
    public override ModelMetadata Metadata => new("codebeamer", $"ExternalId: {_setting.ExternalId}", true);

    public Reader(IApiConnector<int> apiConnector, string rootEAGuid, CancellationToken cancellationToken = default) :
        base(apiConnector, rootEAGuid, cancellationToken)
    {
        // The connector's settings must be a CodebeamerApiSetting; the null-forgiving cast
        // suppresses the check, so any other type leaves _setting null.
        _setting = (apiConnector.Settings as CodebeamerApiSetting)!;
    }

    public override IEnumerable<Identifier> GetRootIdentifiers()
    {
        // Because this is an iterator, the lock is taken on the first MoveNext and held until
        // enumeration ends or is disposed, so concurrent callers load the data only once.
        using var l = _initLock.Lock();
        if (!_isInitialized)
        {
            var stopwatch = Stopwatch.StartNew();
            _logger.Info("GetRootIdentifiers() - entering...");
            _logger.Info($"GetRootIdentifiers() - Working set: {BytesToString(Environment.WorkingSet)}");
            _logger.Info($"GetRootIdentifiers() - IsServerGC: {System.Runtime.GCSettings.IsServerGC}");
            _logger.Info($"GetRootIdentifiers() - Memory used: {BytesToString(GC.GetTotalMemory(true))}");

            // The returned progress may be null, hence the null-conditional StepDone calls below.
            var progress = _apiConnector.LoadAllData(_rootEaGuid, 3, _cancellationToken);
            _logger.Info($"GetRootIdentifiers() - data loaded from server ({stopwatch.Elapsed.TotalSeconds:0.00}s)");
            // -1 stands for "none found"; an item is flagged as the obsolete-items container only
            // when its Id equals this value.
            _setting.ObsoleteItemsId = FindObsoleteItemsItem()?.Id ?? -1;

            // Must run first: it sets _rootItem and _rootItemIdentifier, which the loop below and
            // the final yield dereference.
            AddToModelStore(_rootEaGuid);
            progress?.StepDone();
            _logger.Info($"GetRootIdentifiers() - root item added to model store ({stopwatch.Elapsed.TotalSeconds:0.00}s)");

            foreach (var child in _rootItem!.Children.OfType<CodebeamerTrackerItem>())
                AddToModelStore(child);

            progress?.StepDone();
            _logger.Info($"GetRootIdentifiers() - items added to model store ({stopwatch.Elapsed.TotalSeconds:0.00}s)");


            // Runs only after the whole item walk, so every reference and id-to-guid mapping has
            // been collected.
            FixAndAddReferences();
            progress?.StepDone();
            _logger.Info($"GetRootIdentifiers() - fix and add references done ({stopwatch.Elapsed.TotalSeconds:0.00}s)");

            _logger.Info($"GetRootIdentifiers() - Memory used: {BytesToString(GC.GetTotalMemory(true))}");
            // Forces a full blocking collection after loading, with memory logged before and
            // after.
            GC.Collect(2, GCCollectionMode.Forced);
            GC.WaitForPendingFinalizers();
            _logger.Info($"GetRootIdentifiers() - Memory used after GC: {BytesToString(GC.GetTotalMemory(true))}");


            _isInitialized = true;
            _logger.Info($"GetRootIdentifiers() - exit ({stopwatch.Elapsed.TotalSeconds:0.00}s).");
        }

        yield return _rootItemIdentifier!;
    
        static string BytesToString(long value)
        {
            // Integer division truncates, e.g. 3,500,000 bytes / 1,048,576 = 3.34, shown as "3
            // MB".
            return (value / (1024 * 1024)).ToString("N0") + " MB";
        }
    }

    private void AddToModelStore(string externalEaGuid)
    {
        _rootItem = _apiConnector.RootItem;
        if (_rootItem != null)
        {
            // The root's guid comes from the builder created with the external guid; it is also
            // stored as the ea_guid info tag.
            var builder = _rootItem.CreateIntermediateObjectBuilder(externalEaGuid);
            _rootItemIdentifier = builder.Identifier;
            var eaGuid = builder.Identifier.Id.FromStringPool();
            MapExternalIdToEaGuid(_rootItem.Id, eaGuid);
            builder.MetaInfo.AddOrUpdateInfoTag("ea_guid", eaGuid);
            ModelStore.AddOrUpdate(builder.ToIntermediateObject());
        }
    }

    /// <summary>
    /// Walks depth-first: stores the item, records an Owner reference to its parent, recurses into
    /// children in SortValue order, then records its resolved relations.
    /// </summary>
    private void AddToModelStore(CodebeamerTrackerItem item)
    {
        var builder = item.CreateIntermediateObjectBuilder(null);

        if (item.Id == _setting.ObsoleteItemsId)
        {
            builder.MetaInfo.SetObsoleteItemsContainer(true);
        }

        MapExternalIdToEaGuid(item.Id, builder.Identifier.Id.FromStringPool());
        if (item.OriginatesFromEa)
        {
            _apiConnector.AddItemWhichNeedsEalinkUpdate(item.Id);
        }

        if (_apiConnector.TryGetDescriptionParsersByExternalId(item.Id, out var parser))
        {
            // Stores the diagram parser's modification time as an ISO 8601 round-trip string.
            builder.AddOrUpdateProperty("_DiagramModified", "CB", parser.ModifiedUtc.ToString("o").FromStringPool());
        }

        ModelStore.AddOrUpdate(builder.ToIntermediateObject());

        var reference = new Reference
        {
            Name = "Owner", 
            SourceId = item.Id, 
            SourceGuid = item.Identifier.Id.FromStringPool(), 
            TargetId = item.Parent.Id,
            TargetGuid = item.Parent.Identifier.Id.FromStringPool()
        }; 
        _references.Add(reference);
        foreach (var child in item.Children.OfType<CodebeamerTrackerItem>().OrderBy(x => x.SortValue))
            AddToModelStore(child);

        // Relations whose items are unresolved are skipped; the target's guid is mapped even when
        // the target is outside this subtree.
        foreach (var relation in item.Relations.Where(x => x.ItemsResolved))
        {
            var targetGuid = relation.Target.Identifier.Id.FromStringPool(); 
           
            var relationReference = new Reference
            {
                Name = relation.RelationshipTypeName.FromStringPool(), 
                SourceId = relation.Source.Id, 
                SourceGuid = relation.Source.Identifier.Id.FromStringPool(), 
                TargetId = relation.Target.Id, 
                TargetGuid = targetGuid
            };
            _references.Add(relationReference);
            MapExternalIdToEaGuid(relation.Target.Id, targetGuid);
        }
    }

    private void FixAndAddReferences()
    {
        _logger.Info($"FixAndAddReferences() - entering... (reference count: {_references.Count})");  
        var stopwatch = Stopwatch.StartNew();
        // Blocks the synchronous caller until the asynchronous reference pass completes, running
        // continuations on a single-threaded context.
        AsyncContext.Run(() => FixAndAddReferencesAsync());
        _logger.Info($"FixAndAddReferences() - exit ({stopwatch.Elapsed.TotalSeconds:0.00}s).");
        
        
    }

    private async Task FixAndAddReferencesAsync()
    {
        var parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = _setting.MaxConcurrentTasks };
        // References are sorted by source and then target guid, but with parallel workers the
        // store calls may still interleave.
        await Parallel.ForEachAsync(
            _references.OrderBy(x=>x.SourceGuid).ThenBy(x=>x.TargetGuid), 
            parallelOptions, 
            FixAndAddReference
            );
    }

    private ValueTask FixAndAddReference(Reference reference, CancellationToken cancellationToken)
    {
        // A missing guid falls back to the mapped guid for the id, then to a newly created one.
        var accessor = reference.SourceGuid ?? GetInternalEaGuid(reference.SourceId) ?? CreateGuid(reference.SourceId);
        var supplier = reference.TargetGuid ?? GetInternalEaGuid(reference.TargetId) ?? CreateGuid(reference.TargetId);
        var intermediateReference = new IntermediateReference(
            accessor.FromStringPool(),
            supplier.FromStringPool(), 
            reference.Name.FromStringPool());
        ModelStore.AddReference(intermediateReference);

        // All work is synchronous, so an already-completed task is returned.
        return ValueTask.CompletedTask;
    }


    /// <summary>
    /// Taken from the connector's settings; ObsoleteItemsId is written into it during
    /// initialization.
    /// </summary>
    private readonly CodebeamerApiSetting _setting;
}
