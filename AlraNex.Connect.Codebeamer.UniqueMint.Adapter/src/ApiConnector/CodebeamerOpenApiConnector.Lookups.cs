using System.Text;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication.Api;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapter;
using MelteBex.UniqueMint.Contracts;
using NLog;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
    public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
    {
        /// <summary>
        /// Returns -1 when no item carries the GUID, -2 when several do (their ids are then in
        /// FoundIds), otherwise the single item's id. A failed lookup is logged and returns
        /// the cached id if there is one; otherwise the exception is rethrown.
        /// </summary>
        public async Task<(int Id, IEnumerable<string> FoundIds)> FindTargetItemIdAsync(int projectId, string? eaGuid)
        {
            ArgumentOutOfRangeException.ThrowIfLessThanOrEqual(projectId, 0, nameof(projectId));

            if (string.IsNullOrEmpty(eaGuid)) { return (-1, Array.Empty<string>()); }

            int id = -1;
            var foundIds = new List<string>();
            try
            {
                // One lock guards both caches, so concurrent lookups run one at a time, including
                // their server calls.
                using (await _lookupCacheLock.LockAsync())
                {
                    // A cached id is read here but the server is still queried below, and the
                    // fresh result overwrites the cache entry.
                    if (_findTargetItemValues.TryGetValue(eaGuid, out int _))
                    {
                        id = _findTargetItemValues[eaGuid]; // retrieve id from cache, if available
                    }

                    var client = new CodebeamerRestApiClient(_authenticationProvider, 100000, 50);
                    // Trackers having an "ea_guid" text field are looked up once per project and
                    // reused for every later GUID in that project.
                    if (!_trackerWithEA_Guids.TryGetValue(projectId, out HashSet<int>? trackerIds))
                    {
                        trackerIds = await ApiCall.ExecuteAsync(() =>
                                             client.GetTrackersWithSpecificFieldAsync(projectId, "ea_guid"));
                        _trackerWithEA_Guids[projectId] = trackerIds;
                    }

                    // now find the item with the given ea_guid
                    var queryTerms = new StringBuilder();
                    // Builds one OR-joined filter across all those trackers, e.g. trackers 5 and 9
                    // give '5.ea_guid'='g' OR '9.ea_guid'='g'. With no such tracker the filter
                    // stays empty.
                    foreach (var trackerId in trackerIds)
                    {
                        if (queryTerms.Length > 0) { queryTerms.Append(" OR "); }
                        queryTerms.AppendFormat("'{0}.{1}'='{2}'", trackerId, "ea_guid", eaGuid);
                    }
                    var searchedItems = await ApiCall.ExecuteAsync(() =>
                                             client.QueryTrackerItemsAsync(queryTerms.ToString()));
                    if (searchedItems.Count == 0) { id = -1; } // no item found       
                    else if (searchedItems.Count > 1)
                    {
                        id = -2; // we use -2 for multiple items found
                        foundIds.AddRange(searchedItems.Select(item => item.Id.ToString()));
                    }
                    else if (searchedItems.Count == 1)
                    {
                        var firstItem = searchedItems.First();
                        id = firstItem.Id; // exactly one item found, use the id
                    }
                    // we also want to cache this for the next call on the same tree (happens for both leafs and nodes)
                    _findTargetItemValues = _findTargetItemValues.SetItem(eaGuid, id);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failed to lookup cbId by eaGuid '{eaGuid}'");
                if (!_findTargetItemValues.ContainsKey(eaGuid)) { throw; }
            }
            return (id, foundIds);
        }

        /// <summary>
        /// Pages through the items of the master workflow tracker and stores the id of the first item that resolves to a valid id.
        /// </summary>
        /// <param name="masterTrackerId"></param>
        /// <returns>the resolved item id, or -1 if none was found</returns>
        private async Task<int> FindMasterTrackerItemIdAsync(int masterTrackerId)
        {
            // Server pages start at 1.
            int page = 1;
            int fetched = 0; // number of items received so far
            int total;

            IOpenApiConfiguration configuration = await _authenticationProvider.GetOpenApiConfigurationAsync(default);
            TrackerItemApi trackerItemApi = new TrackerItemApi(configuration);
            string query = "tracker.id IN (" + masterTrackerId.ToString() + ")";
            do
            {
                // The loop ends once the running item count reaches the reported total, at an empty
                // page, or at the first item that resolves, whichever comes first.
                TrackerItemSearchResult result = await ApiCall.ExecuteAsync(() => trackerItemApi.FindTrackerItemsAsync(query, page: page))
                                                        .ConfigureAwait(false);

                total = result.Total;
                fetched += result.Items.Count;
                foreach (TrackerItem item in result.Items)
                {
                    int itemId = ResolveMasterTrackerItemId(item);
                    // Items that resolve to -1 are skipped so later items on the page still get a
                    // chance.
                    if (itemId == -1) continue;

                    // The result is written to a file named after the tracker for both outcomes,
                    // so a miss is recorded as -1 too.
                    await SerializeToJsonFileAsync(itemId, $"masterTrackerItemId_{masterTrackerId}", false, false);
                    return itemId;
                }
                if (result.Items.Count == 0) break;
                page++;
            } while (fetched < total);

            await SerializeToJsonFileAsync(-1, $"masterTrackerItemId_{masterTrackerId}", false, false);
            return -1;
        }

        /// <summary>
        /// Loads the baselines of a tracker, if the tracker is known.
        /// </summary>
        /// <returns></returns>
        public async Task<List<CodebeamerBaseline>> GetBaselinesByTrackerIdAsync(int trackerId)
        {
            try
            {
                CodebeamerTracker? tracker = await GetCodebeamerItemByIdAsync(trackerId);
                // An unknown tracker gives an empty list instead of an error; other failures are
                // logged and rethrown.
                if (tracker is null)
                {
                    return new List<CodebeamerBaseline>();
                }

                return await GetBaselinesByTrackerAsync(trackerId);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"GetBaselinesByTrackerIdAsync({trackerId}) - error");
                throw;
            }
        }

        public override async Task<Result<HashSet<string>>> GetAllLinkRolesAsync(CancellationToken cancellationToken)
        {
            try
            {
                List<AbstractField>? trackerFields = await LoadAbstractFieldsByTrackerIdAsync(RootId);
                // Only choice fields whose domain is User count as link roles; the result is a
                // set, so repeated names collapse to one.
                HashSet<string> enumSet = trackerFields.OfType<TrackerItemChoiceField>()
                    .Where(c => c.Domain == "User")
                    .Select(c => c.Name).ToHashSet();
                return Result<HashSet<string>>.Ok(enumSet);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"GetAllLinkRolesAsync() - error");
                return Result<HashSet<string>>.Error(e.Message);
            }
        }

        public async Task<IApiConnector<int>> TryGetSubConnector(int id)
        {
            // -1 marks "no item", so no connector is created and null is returned.
            if (id == -1) return null;
            if (!TryGetApiConnector(id, out IApiConnector<int>? connector))
            {
                // Each child works on its own copy of the settings, with the item id as its
                // external id, so the parent's settings stay unchanged.
                CodebeamerApiSetting clonedSetting = _settings.Clone<CodebeamerApiSetting>();
                clonedSetting.ExternalId = id.ToString();
                connector = new CodebeamerOpenApiConnector(clonedSetting, _authenticationProvider, _rootApiConnector);
                // The connector is registered before its data is loaded, so a later call for the
                // same id reuses it instead of creating a second one.
                TryAddApiConnector(id, connector);

                await connector.LoadAllDataAsync(null);
            }

            return connector;
        }
    }
}
