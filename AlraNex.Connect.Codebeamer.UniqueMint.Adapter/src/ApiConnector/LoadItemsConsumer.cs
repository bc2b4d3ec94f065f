/*
 * Drains the pages a tracker loader writes into the channel and turns each tracker item into a
 * CodebeamerTrackerItem. Each one is registered in two caller-owned lookup builders, one keyed by
 * id and one by key. Only items whose type name is present in the given item type dictionary are
 * kept; the others are dropped without a log entry.
 */
using System.Collections.Immutable;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using NLog;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public class LoadItemsConsumer
{
    public LoadItemsConsumer(IImmutableDictionary<string, IItemType<int>> itemTypesByName,
        CodebeamerOpenApiConnector apiConnector,
        System.Threading.Channels.ChannelReader<(int? StreamId, List<TrackerItem> Items)> channelReader)
    {
        _itemTypesByName = itemTypesByName;
        _apiConnector = apiConnector;
        _channelReader = channelReader;
    }

    private readonly System.Threading.Channels.ChannelReader<(int? StreamId, List<TrackerItem> Items)> _channelReader;
    private readonly IImmutableDictionary<string, IItemType<int>> _itemTypesByName;
    private readonly CodebeamerOpenApiConnector _apiConnector;

    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Returns once the channel is completed and empty. The builders are filled in place, so the
    /// caller reads the results from them afterwards.
    /// </summary>
    public async Task ConsumeAsync(ImmutableDictionary<int, IItem<int>>.Builder itemsByIdBuilder,
        ImmutableDictionary<string, IItem<int>>.Builder itemsByKeyBuilder)
    {
        try
        {
            await foreach (var (streamId, trackerItems) in _channelReader.ReadAllAsync())
            {
                foreach (TrackerItem? trackerItem in trackerItems)
                {
                    // TypeName is the lookup key, so the dictionary's own key comparer decides
                    // whether name matching is case-sensitive.
                    if (_itemTypesByName.TryGetValue(trackerItem.TypeName, out var itemType))
                    {
                        CodebeamerTrackerItem itemApi =
                            new CodebeamerTrackerItem(trackerItem, _apiConnector, itemType, streamId);
                        // TryAdd keeps the first item seen for an id or key and ignores a later
                        // duplicate without error. If only the id or only the key collides, the
                        // two builders can end up holding different items.
                        itemsByIdBuilder.TryAdd(itemApi.Id, itemApi);
                        itemsByKeyBuilder.TryAdd(itemApi.Key, itemApi);
                    }
                }
            }
        }
        catch (System.Threading.Channels.ChannelClosedException)
        {
            // The exception is logged and not rethrown, so the caller sees a normal return with
            // whatever was added so far.
            _logger.Error($"{nameof(this.ConsumeAsync)}() - Channel was closed");
        }
    }
}
