/*
 * Loads Codebeamer data through the OpenAPI client: the baselines of a tracker, single tracker
 * items, a tracker by id, and many items at once. Single items go through a shared cache and a
 * per-id lock, so concurrent callers for the same id cause at most one load while the lock is
 * held. Bulk loading starts a producer that writes batches of tracker items into a bounded channel
 * while a consumer fills copies of the item maps, which then replace the shared immutable
 * dictionaries. Branched trackers resolve to their master tracker's id when the tracker has an
 * isMasterConfiguration field.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Threading.Channels;

using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Threading;


namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector
  : CodebeamerApiConnector
{
  public async Task<List<CodebeamerBaseline>> GetBaselinesByTrackerAsync(int trackerId)
  {
    IOpenApiConfiguration openApiConfiguration = await _authenticationProvider.GetOpenApiConfigurationAsync();
    var api = new TrackerApi(openApiConfiguration);

    // A null search result yields an empty list, which is still written to the JSON file.
    ReferenceSearchResult? result = await ApiCall.ExecuteAsync(() => api.GetTrackerBaselinesAsync(trackerId)).ConfigureAwait(false);

    var res = new List<CodebeamerBaseline>();
    if (result is not null)
      foreach (AbstractReference reference in result.References)
        res.Add(new CodebeamerBaseline(reference.Id, reference.Name));

    await SerializeToJsonFileAsync(res, $"baselinesByTracker_{trackerId}");

    return res;
  }

  protected override async Task<IItem<int>?> LoadItemByIdAsync(int id, CancellationToken cancellationToken, bool rethrow = true)
  {
    // Lock-free fast path; the same check repeats inside the lock because another caller may have
    // added the item while this one waited.
    if (_itemsById.TryGetValue(id, out IItem<int>? cached))
      return cached;

    try
    {
      using LockProvider<int>.LockProviderScope scope = _lockProvider.Wait(id);

      _logger.Info($"LoadItemByIdAsync({id}) - entered loadlock.");
      if (_itemsById.TryGetValue(id, out cached))
        return cached;

      TrackerItem? trackerItem = await LoadTrackerItemAsync(id).ConfigureAwait(false);
      // A missing item returns null and is not cached, so a later call asks the API again.
      return trackerItem is null ? null : AddNewItem(trackerItem);
    }
    catch (Exception ex)
    {
      _logger.Error(ex, $"LoadItemByIdAsync({id}) - error loading item.");
      // With rethrow false, any failure, from the lock, the API or AddNewItem, is logged and
      // turned into null.
      if (rethrow)
        throw;
      return null;
    }
    finally
    {
      _logger.Info($"LoadItemByIdAsync({id}) - exit.");
    }
  }

  protected async Task<int> GetBranchedFromTrackerAsync(int originalTrackerId)
  {
    try
    {
      // Only trackers with a field named isMasterConfiguration are treated as branches; all others
      // keep their own id.
      if ((await LoadAbstractFieldsByTrackerIdAsync(originalTrackerId).ConfigureAwait(false)).Any(_ => _.Name == "isMasterConfiguration"))
      {
        int masterTracker = await FindMasterTrackerItemIdAsync(originalTrackerId).ConfigureAwait(false);
        // -1 means no master item was found; in that case, or when the master item has no tracker,
        // the original tracker id is returned.
        if (masterTracker != -1)
        {
          TrackerItem? masterTrackerItem = await LoadTrackerItemAsync(masterTracker).ConfigureAwait(false);
          int? masterTrackerId = masterTrackerItem?.Tracker?.Id;
          if (masterTrackerId is not null)
          {
            _logger.Info("For branched tracker {0}, using Ids from its master {1}", originalTrackerId, masterTrackerId.Value);
            return masterTrackerId.Value;
          }
        }
      }
    }
    catch (ApiException apiex)
    {
      _logger.Error(apiex);
      throw;
    }
    return originalTrackerId;
  }

  internal async Task LoadItemsByIdListAsync(HashSet<int> itemIds, int? baselineId)
  {
    // With capacity 4 and Wait mode, the producer pauses whenever four batches are waiting, which
    // bounds memory use.
    var channel = Channel.CreateBounded<(int?, List<TrackerItem>)>(new BoundedChannelOptions(4) { FullMode = BoundedChannelFullMode.Wait });
    var loadedItemsById = ImmutableDictionary.CreateBuilder<int, IItem<int>>();
    // The builders start from the current maps, so items already loaded are kept.
    loadedItemsById.AddRange(_itemsById);
    var loadedItemsByKey = ImmutableDictionary.CreateBuilder<string, IItem<int>>();
    loadedItemsByKey.AddRange(_itemsByKey);

    var producer = new LoadItemsByIdListProducer(_authenticationProvider, itemIds, baselineId, Settings.MaxConcurrentTasks, channel.Writer);
    var consumer = new LoadItemsConsumer(_itemTypesByName, this, channel.Reader);

    // The producer task is started and discarded; only the consumer is awaited.
    _ = Task.Factory.StartNew(() => producer.LoadAsync());
    await consumer.ConsumeAsync(loadedItemsById, loadedItemsByKey);
    // The shared maps are swapped only after consuming ends, so readers see either the old or the
    // new complete maps, never a partial one.
    _itemsById = loadedItemsById.ToImmutable();
    _itemsByKey = loadedItemsByKey.ToImmutable();
  }

  private async Task<Tracker?> LoadTrackerById(int trackerId)
  {
    try
    {
      IOpenApiConfiguration openApiConfiguration = await _authenticationProvider.GetOpenApiConfigurationAsync();
      var api = new TrackerApi(openApiConfiguration);

      Tracker? res = await ApiCall.ExecuteAsync(() => api.GetTrackerAsync(trackerId)).ConfigureAwait(false);

      await SerializeToJsonFileAsync(res, $"tracker_{trackerId}");
      return res;
    }
    catch (ApiException ex)
    {
      _logger.Error(ex, $"LoadTrackerById({trackerId}) - ApiException error.");
      if (TryGetApiExceptionInfo(ex, out ApiExceptionInfo? ae))
      {
        string? msg = ae.message;
        // Only the message "Tracker is not found." maps to null; any other ApiException is
        // rethrown after logging.
        switch (msg)
        {
          case "Tracker is not found.":
            return null;
        }
      }
      throw;
    }
    catch (Exception ex)
    {
      _logger.Error(ex, $"LoadTrackerById({trackerId}) - general error.");
      throw;
    }
  }
}
