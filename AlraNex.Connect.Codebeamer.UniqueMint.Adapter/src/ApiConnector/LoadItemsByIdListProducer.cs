/*
 * Loads tracker items for a set of IDs in chunks of up to 50. The chunks are queried in parallel,
 * and each chunk's items are written to a channel for a consumer. Each chunk becomes an "item.id
 * IN (...)" query against the optional baseline and runs through ApiCall.ExecuteAsync. Its items
 * are written with a null reference ID. The writer is completed when all chunks finish, at once
 * when the set is empty, or with the exception on failure, so the reader sees the end of the
 * stream.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Authentication.Contracts;
using NLog;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading.Channels;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
	public class LoadItemsByIdListProducer
	{
		private readonly ChannelWriter<(int? referenceId, List<TrackerItem> items)> _channelWriter;
		private readonly ISet<int> _idListToLoad;
		private readonly int? _baselineId;
		private readonly int _maxConcurrentCalls;
		private readonly IAuthenticationProvider _authenticationProvider;

		public LoadItemsByIdListProducer(IAuthenticationProvider authProvider,  ISet<int> idListToLoad, int? baselineId, int maxConcurrentCalls, ChannelWriter<(int? referenceId, List<TrackerItem> items)> channelWriter)
		{
			_channelWriter = channelWriter;
			_authenticationProvider = authProvider;
			_idListToLoad = idListToLoad;
			_baselineId = baselineId;
			_maxConcurrentCalls = maxConcurrentCalls;
		}

		protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		public async Task LoadAsync()
		{
			_logger.Info($"LoadAsync({_idListToLoad.Count}, {_baselineId}) - entering...");

			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				IOpenApiConfiguration openApiConfiguration = await _authenticationProvider.GetOpenApiConfigurationAsync();
				if (_idListToLoad.Count == 0)
				{
					_channelWriter.Complete();
					return;
				}

				// Ranges are [Item1, Item2) index pairs of at most 50. For example, 120 IDs give
				// 0–50, 50–100 and 100–120. At most _maxConcurrentCalls ranges are queried at
				// once.
				await Parallel.ForEachAsync(Partitioner.Create(0, _idListToLoad.Count, 50).GetOrderableDynamicPartitions(),
					new ParallelOptions() { MaxDegreeOfParallelism = _maxConcurrentCalls }, async (tuple, cancel) =>
					{
						TrackerItemApi api = new TrackerItemApi(openApiConfiguration);
						// Skip/Take re-enumerates the set for each range. This relies on the set's
						// order staying the same and the set not changing while loading.
						string query = $"item.id IN ({string.Join(",", _idListToLoad.Skip(tuple.Value.Item1).Take(tuple.Value.Item2 - tuple.Value.Item1))})";

						Task<TrackerItemSearchResult> task() => api.FindTrackerItemsAsync(query, _baselineId, null, 50, 0);

						var result = await ApiCall.ExecuteAsync(task).ConfigureAwait(continueOnCapturedContext: false);

						// Chunks reach the channel in completion order, not ID order.
						await _channelWriter.WriteAsync((referenceId: null, items: result.Items));
					});

				_channelWriter.Complete();
			}
			catch (Exception e)
			{
				_logger.Error(e, $"LoadAsync({_idListToLoad.Count}, {_baselineId}) - error loading items");
				// Completing with the exception makes the consumer's reads fail with it instead of
				// waiting forever.
				_channelWriter.Complete(e);
			}
			finally
			{
				_logger.Info($"LoadAsync({_idListToLoad.Count}, {_baselineId}) - exit ({stopwatch.Elapsed.TotalSeconds:0.00}s).");
			}
		}
	}
}
