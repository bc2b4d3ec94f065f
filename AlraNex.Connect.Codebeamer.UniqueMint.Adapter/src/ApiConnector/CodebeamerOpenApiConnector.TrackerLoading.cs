/*
 * Loads tracker data from the Codebeamer OpenAPI: single items, all items of a tracker, the
 * tracker configuration and its schema fields. Each method gets an OpenAPI configuration from the
 * authentication provider, builds a new API client and runs the request through
 * ApiCall.ExecuteAsync. It then writes the result to a JSON file before returning it. Items of a
 * tracker can be loaded in two ways: a paged search that returns a list, or a producer/consumer
 * pipeline that fills caller-supplied dictionary builders through a bounded channel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading.Channels;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication.Api;
using NLog;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
  /// <summary>
  /// Fetches one item by id, and the JSON file name carries that id.
  /// </summary>
  public async Task<TrackerItem> LoadTrackerItemAsync(int itemId)
  {
    var openApiConfig = await _authenticationProvider.GetOpenApiConfigurationAsync();
    var itemApi = new TrackerItemApi(openApiConfig);
    var trackerItem = await ApiCall.ExecuteAsync(() => itemApi.GetTrackerItemAsync(itemId)).ConfigureAwait(false);
    await SerializeToJsonFileAsync(trackerItem, $"trackerItem_{itemId}");
    return trackerItem;
  }

  public async Task LoadTrackerItemsByTrackerIdAsync(int trackerId, int? baselineId, int? streamId, ImmutableDictionary<int, IItem<int>>.Builder itemsById, ImmutableDictionary<string, IItem<int>>.Builder itemsByName)
  {
    // With capacity four and Wait mode, the producer pauses once four batches sit unread, so its
    // lead over the consumer stays bounded.
    var channel = Channel.CreateBounded<(int?, List<TrackerItem>)>(new BoundedChannelOptions(4) { FullMode = BoundedChannelFullMode.Wait });
    var producer = new LoadItemsByTrackerProducer(_authenticationProvider, trackerId, baselineId, streamId, channel.Writer);
    LoadItemsConsumer loadItemsConsumer = new LoadItemsConsumer(_itemTypesByName, this, channel.Reader);

    // The producer runs on its own task and is not awaited, so this method completes when
    // ConsumeAsync completes.
    _ = Task.Factory.StartNew(() => producer.LoadAsync());

    await loadItemsConsumer.ConsumeAsync(itemsById, itemsByName);
  }

  public async Task<List<TrackerItem>> LoadTrackerItemsByTrackerIdAsync(int trackerId, int? releaseId)
  {
    _logger.Info($"LoadTrackerItemsByTrackerIdAsync({trackerId}, {releaseId}) - entering...");
    var stopwatch = Stopwatch.StartNew();

    var trackerItems = new List<TrackerItem>();
    try
    {
      var openApiConfig = await _authenticationProvider.GetOpenApiConfigurationAsync();
      var itemApi = new TrackerItemApi(openApiConfig);
      // The query selects by tracker id only, and releaseId changes just the log text and the
      // output file name.
      string query = $"tracker.id IN ({trackerId})";
      int searchPage = 1;
      int itemCount = 0;

      do
      {
        var trackerItemSearchResult = await ApiCall.ExecuteAsync(() => itemApi.FindTrackerItemsAsync(queryString: query, page: searchPage)).ConfigureAwait(false);

        int totalTrackerItemCount = trackerItemSearchResult.Total;
        // This count is taken before AddRange, so it equals the list size after this page. For
        // example, a total of 250 with pages of 100 gives 100, 200 and 250, and the loop ends
        // after page three.
        itemCount = trackerItems.Count + trackerItemSearchResult.Items.Count;

        trackerItems.AddRange(trackerItemSearchResult.Items);
        searchPage++;
        _logger.Info($"LoadTrackerItemsByTrackerIdAsync({trackerId}, {releaseId}) - {trackerItems.Count} items loaded (searchPage: {searchPage})");

        // Paging stops when the running count reaches the reported total, or when a page comes
        // back empty even though the total is still higher.
        if (itemCount >= totalTrackerItemCount || trackerItemSearchResult.Items.Count == 0)
          break;
      } while (true);

      if (releaseId != null)
        await SerializeToJsonFileAsync(trackerItems, $"trackeritemsByTrackerId_{trackerId}_{releaseId.Value}", true);
      else
        await SerializeToJsonFileAsync(trackerItems, $"trackeritemsByTrackerId_{trackerId}", true);
      return trackerItems;
    }
    finally
    {
      // Runs on success or exception, so every call logs its elapsed seconds.
      _logger.Info($"LoadTrackerItemsByTrackerIdAsync({trackerId}, {releaseId}) - exit ({stopwatch.Elapsed.TotalSeconds:0.00}s).");
    }
  }

  public async Task<TrackerConfiguration> LoadTrackerConfigurationAsync(int trackerId)
  {
    var openApiConfig = await _authenticationProvider.GetOpenApiConfigurationAsync();

    var trackerApi = new TrackerApi(openApiConfig);
    var trackerConfiguration = await ApiCall.ExecuteAsync(() => trackerApi.GetTrackerConfigurationAsync(trackerId)).ConfigureAwait(false);

    await SerializeToJsonFileAsync(trackerConfiguration, $"trackerConfiguration_{trackerId}");

    return trackerConfiguration;
  }

  /// <summary>
  /// Returns the tracker schema as a field list and saves it under the tracker id.
  /// </summary>
  public async Task<List<AbstractField>> LoadAbstractFieldsByTrackerIdAsync(int trackerId)
  {
    var openApiConfig = await _authenticationProvider.GetOpenApiConfigurationAsync();
    var trackerApi = new TrackerApi(openApiConfig);
    var abstractFields = await ApiCall.ExecuteAsync(() => trackerApi.GetTrackerSchemaAsync(trackerId)).ConfigureAwait(false);

    await SerializeToJsonFileAsync(abstractFields, $"trackerAbstractFields_{trackerId}");
    return abstractFields;
  }
}
