/*
 * Loads all items of one tracker page by page through the OpenAPI search and pushes each page into
 * a channel for a separate reader to process. When a stream id is given, the tracker is first
 * swapped for that stream's variant tracker, and a baseline id, if any, is passed to every search.
 * LoadAsync is the only entry point. It completes the channel when it finishes, and passes the
 * exception along on failure, so the reader side knows when to stop.
 */
using Flurl.Http;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Contracts;
using NLog;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public class LoadItemsByTrackerProducer
{
    /// <summary>
    /// LoadAsync completes the given writer at its end, so a second call on the same instance would
    /// write to an already completed channel.
    /// </summary>
    public LoadItemsByTrackerProducer(IAuthenticationProvider authProvider, int trackerId, int? baselineId,
        int? streamId,
        System.Threading.Channels.ChannelWriter<(int? StreamId, List<TrackerItem> Items)> channelWriter)
    {
        _channelWriter = channelWriter;
        _authProvider = authProvider;
        _trackerId = trackerId;
        _baselineId = baselineId;
        _streamId = streamId;
    }

    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private readonly System.Threading.Channels.ChannelWriter<(int? StreamId, List<TrackerItem> Items)> _channelWriter;
    private readonly int _trackerId;
    private readonly int? _baselineId;
    private readonly int? _streamId;
    private readonly IAuthenticationProvider _authProvider;

    public async Task LoadAsync()
    {
        _logger.Info(
            $"{nameof(LoadAsync)}({_trackerId}, {_baselineId}, {_streamId}) - entering...");
        Stopwatch? sw = Stopwatch.StartNew();
        // This is a local copy, so the stream's variant tracker can replace the id used in the
        // query and logs while _trackerId keeps the source tracker.
        int trackerId = _trackerId;

        try
        {
            var configuration = await _authProvider.GetOpenApiConfigurationAsync();
            // This client serves only the variant lookup below; the item search uses the
            // configuration-based TrackerItemApi.
            CodebeamerRestApiClient client = new CodebeamerRestApiClient(_authProvider, 100000, 50);

            if (_streamId != null)
            {
                var variant = await ApiCall
                    .ExecuteAsync(() => client.GetTrackerByStreamAsync(_trackerId, _streamId.Value));
                // With no variant found, the search falls back to the source tracker id.
                if (variant == null)
                {
                    _logger.Warn(
                        $"{nameof(LoadItemsByTrackerProducer)}({trackerId}, {_baselineId}, {_streamId}) - No variant tracker found for stream {_streamId} (source tracker id: {_trackerId})" );
                }
                else
                {
                    _logger.Info(
                        $"{nameof(LoadItemsByTrackerProducer)}({trackerId}, {_baselineId}, {_streamId}) - variant tracker found for stream {_streamId}: {variant.Id}");

                    trackerId = variant.Id;
                }
            }

            TrackerItemApi? trackerItemApi = new TrackerItemApi(configuration);
            string? query = $"tracker.id IN ({trackerId})";
            int searchPage = 1;

            const int pageSize = 500;
            int loaded = 0;
            // Pages start at 1 and the loop ends once the running count reaches the server's
            // reported total, or at a page that comes back empty while the total is not yet reached.
            while (true)
            {
                var searchResult =
                    await ApiCall.ExecuteAsync(() =>
                        trackerItemApi.FindTrackerItemsAsync(query, _baselineId, searchPage, pageSize))
                        .ConfigureAwait(false);
                int totalItems = searchResult.Total;
                loaded += searchResult.Items.Count;

                // Each page is written as soon as it arrives, so the reader can start converting
                // items before later pages are fetched. WriteAsync may wait until the channel has
                // room.
                await _channelWriter.WriteAsync((_trackerId, searchResult.Items));

                // The ++searchPage inside this message is the only place the page number advances,
                // so removing or changing this log would make the loop fetch the same page again.
                // For example, a total of 1200 is read as pages 1, 2 and 3 with 500, 500 and 200
                // items.
                _logger.Info(
                    $"{nameof(LoadAsync)}({trackerId}, {_baselineId}, {_streamId}) - {loaded} items loaded (searchPage: {++searchPage})");
                
                if (loaded >= totalItems || searchResult.Items.Count == 0)
                {
                    break;
                }
            }

            // Completing without an error ends the reader's enumeration normally once it has
            // drained the buffered pages.
            _channelWriter.Complete();
        }
        catch (Exception e)
        {
            _logger.Error(e, $"{nameof(LoadAsync)}({trackerId}, {_baselineId}, {_streamId}) - error loading tracker items");
            // Completing with the exception hands the failure to the reader side instead of
            // leaving it waiting for more pages.
            _channelWriter.Complete(e);
        }
        finally
        {
            // The elapsed time covers the variant lookup as well as all pages.
            _logger.Info($"{nameof(LoadAsync)}({trackerId}, {_baselineId}, {_streamId}) - exit ({sw.Elapsed.TotalSeconds:0.00}s).");
        }
    }
}
