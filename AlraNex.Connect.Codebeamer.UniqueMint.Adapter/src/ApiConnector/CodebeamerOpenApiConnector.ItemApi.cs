/*
 * Loads a Codebeamer tracker and its items into in-memory lookups, then fills in attachments and
 * relations, including items outside the tracker that relations point to. It also turns
 * intermediate references into resolved references and records any target that cannot be resolved.
 * The load writes shared state (_rootEaGuid, _currentProjectId, _trackerItemType, _itemsById,
 * _itemsByKey) that later steps read, so its steps must run in the order shown.
 */
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

partial class CodebeamerOpenApiConnector
{
    /// <summary>
    /// Reports progress in steps: one step when the tracker is missing (then throws), two when the
    /// tracker's type name is not in _itemTypesByName, and five when the full load runs.
    /// </summary>
    protected override async Task ReadItemsByProjectIdAsync(int tracker, int? baselineId, int? streamId, string defaultGuid, IConnectorProgress progress, CancellationToken cancellationToken)
    {
        _logger.Info($"ReadItemsByProjectIdAsync({tracker}, {baselineId}, {streamId}, {defaultGuid}) - entering...");
        var sw = Stopwatch.StartNew();
        try
        {
            // Stored first because the CodebeamerTracker built below receives _rootEaGuid.
            _rootEaGuid = defaultGuid;
            var loadedTracker = await LoadTrackerById(tracker).ConfigureAwait(false);
            _logger.Info($"LoadTrackerItemsByTrackerIdAsync({tracker}, {baselineId}) - Tracker loaded ({sw.Elapsed.TotalSeconds:0.00}s). ");
            progress.StepDone();
            if (loadedTracker == null)
            {
                _logger.Info($"LoadTrackerItemsByTrackerIdAsync({tracker}, {baselineId}) - Tracker with id {tracker} not found (baselineId: {baselineId}, streamId: {streamId}.");
                throw new ApiConnectorException($"Tracker with id {tracker} not found");
            }
            _currentProjectId = loadedTracker.Project.Id;    // Needed since the project id is used to load the types

            // Runs after _currentProjectId is set and before _itemTypesByName is used for the
            // tracker type lookup.
            await LoadTypesAsync(tracker).ConfigureAwait(false);

            // The builders collect the tracker and its items. Builder Add throws on a duplicate id
            // or key, so each item must have a unique Id and Key.
            var itemsById = ImmutableDictionary.CreateBuilder<int, IItem<int>>();
            var itemsByKey = ImmutableDictionary.CreateBuilder<string, IItem<int>>();

            CodebeamerTracker? ct = null;

            // The tracker is not really an item since it does not have an id
            if (loadedTracker != null &&
                _itemTypesByName.TryGetValue(loadedTracker.Type.Name, out var trackerType))
            {
                _trackerItemType = trackerType;
                var trackerMasterId = await GetBranchedFromTrackerAsync(tracker);
                progress.StepDone();

                ct = new CodebeamerTracker(loadedTracker, trackerMasterId, _rootEaGuid, _baseUri, trackerType);

                // The tracker is registered under its own id and key, so it can be found through
                // the same lookups as ordinary items.
                itemsById.Add(ct.Id, ct);
                itemsByKey.Add(ct.Key, ct);

                await LoadTrackerItemsByTrackerIdAsync(tracker, baselineId, streamId, itemsById, itemsByKey);
                _logger.Info($"LoadTrackerItemsByTrackerIdAsync({tracker}, {baselineId}) - Trackeritems loaded ({sw.Elapsed.TotalSeconds:0.00}s). ");
                progress.StepDone();
                // The dictionaries are frozen and published here, before the later steps that work
                // through AllItems and _itemsByKey.
                _itemsById = itemsById.ToImmutable();
                _itemsByKey = itemsByKey.ToImmutable();

                // The root must be set before the relation pass below, because SetItemIdValues
                // receives RootItem.
                SetRootItem(ct);

                // Evaluate attachments
                await EvaluateAttachmentsAsync(AllItems.OfType<CodebeamerTrackerItem>()).ConfigureAwait(false);

                _logger.Info($"LoadTrackerItemsByTrackerIdAsync({tracker}, {baselineId}) - Attachments evaluated ({sw.Elapsed.TotalSeconds:0.00}s). ");
                progress.StepDone();

                // Resolve outgoing relations manually since this can not be done in the constructor due to missing data
                foreach (var item in AllItems.OfType<CodebeamerTrackerItem>())
                    item.SetItemIdValues(RootItem, _itemsByKey);

                // Remove all items which do not have an association to any other item
                var itemsWithAssociation = AllItems.OfType<CodebeamerTrackerItem>().Where(x => x.Relations.Any()).ToList();
                // Only items that have relations are checked. The returned ids are the relation
                // targets passed to LoadItemsByIdListAsync as missing items.
                var relationIds = await EvaluateAssociationsAsync(itemsWithAssociation);

                // Add missing items
                _logger.Info($"LoadTrackerItemsByTrackerIdAsync({tracker}, {baselineId}) - missing relation ids: {relationIds.Count}");
                await LoadItemsByIdListAsync(relationIds, baselineId);
                _logger.Info($"LoadTrackerItemsByTrackerIdAsync({tracker}, {baselineId}) - Loaded missing item ids ({sw.Elapsed.TotalSeconds:0.00}s). ");

                // Resolve incoming relations
                await Parallel.ForEachAsync(itemsWithAssociation, _parallelOptions, ResolveRelationAsync);
                _logger.Info($"LoadTrackerItemsByTrackerIdAsync({tracker}, {baselineId}) - Relations resolved ({sw.Elapsed.TotalSeconds:0.00}s). ");

                itemsWithAssociation = null;
            }
            // This step is reported whether or not the tracker type was found.
            progress.StepDone();
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
            // A bare throw keeps the original stack trace after the error has been logged.
            throw;
        }
        finally
        {
            // Runs on success and on failure, so the exit time is always logged.
            _logger.Info($"ReadItemsByProjectIdAsync({tracker}, {baselineId}, {defaultGuid}) - exit ({sw.Elapsed.TotalSeconds:0.00}s).");
        }
    }

    /// <summary>
    /// Resolves each target id through GetCbIdAsync. A result of -1 means the target was not found,
    /// and -2 means it was found in several trackers, which are listed in mergedFrom. Both cases
    /// are recorded as unresolved results, and only other ids become references. For example,
    /// targets that resolve to 5, 5 and -1 give one reference with Id 5 plus one unresolved result.
    /// </summary>
    private async Task<List<AbstractReference>> LoadReferencesFromAssociationIntermediatesAsync(List<IntermediateReference> intermediateReferences, IReaderData<int> data, string baseUri)
    {
        var list = new List<AbstractReference>();
        // References with a null Target are skipped without recording any unresolved result.
        foreach (var intermediateReference in intermediateReferences.Where(x => x.Target != null))
        {
            // If the reference can not be resolved (item does not exist), set the reference to -1
            // which will be replaced when saving the data, which will set the reference to null 
            var (referenceId, mergedFrom) = await GetCbIdAsync(intermediateReference.Target.Id, data).ConfigureAwait(false);
            if (referenceId == -1)
            {
                AddUnresolvedReferenceResult(data, intermediateReference, -1, string.Empty);  // Send to connector by saving sourceReference.IsChanged = true
                _logger.Warn($"Create/Update Reference: Target with id '{intermediateReference.Target.Id}' does not exist (GroupName: '{intermediateReference.GroupName}', Source.Id: {intermediateReference.Source.Id}).");
            }
            else if (referenceId == -2)
            {
                // The tracker names are joined into one string so the same text can go into both
                // the result message and the log.
                var sourceTrackers = string.Join(", ", mergedFrom);
                AddUnresolvedReferenceResult(data, intermediateReference, -2, "Found in following trackers: " + sourceTrackers);  // Send to connector by saving sourceReference.IsChanged = true
                _logger.Warn($"Create/Update Reference: Target guid '{intermediateReference.Target.Id}' is found at least twice on trackers {sourceTrackers} (GroupName: '{intermediateReference.GroupName}', Source.Id: {intermediateReference.Source.Id}).");
            }
            else
            {
                list.Add(new AbstractReference(referenceId, null, baseUri));
            }
        }
        // Removes duplicates that arise when several intermediates resolve to the same id.
        // DistinctBy keeps the first reference for each id.
        return list.DistinctBy(x => x.Id).ToList();
    }
}
