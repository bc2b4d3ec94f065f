/*
 * Wraps the Codebeamer v3 REST API for users, projects, streams, trackers, tracker items and item
 * locks, returning model objects or tuple results to callers. Each public method builds its URL
 * from the authentication provider's ApiUrl plus the "v3" segment, gets an authenticated Flurl
 * request from GetRequestWithAuthenticationAsync, and sends it. Reads go through ExecuteGetAsync,
 * which turns HTTP and transport failures into ApiException, or returns null when throwException
 * is false. Paged endpoints use LoadDataPagedAsync, and the tracker-tree call also fetches the
 * project's tracker list so it can name the tree nodes. Writes (field updates, lock, unlock) send
 * the request themselves and read the status code directly.
 */
using System.Net.Http.Json;
using Flurl;
using Flurl.Http;
using Flurl.Http.Newtonsoft;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Extension;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NLog;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient
{
    /// <summary>
    /// Holds no per-call state beyond the injected provider and two settings, so methods may run
    /// concurrently as far as this class is concerned; credentials are read from the provider for
    /// each request.
    /// </summary>
    public class CodebeamerRestApiClient : ICodebeamerRestApiClient
    {
        /// <summary>
        /// Status code given to ApiException when a request times out, since a timeout produces no
        /// HTTP response of its own.
        /// </summary>
        private const int HTTPERROR_TIMEOUT = 408;
        /// <summary>
        /// Default per-request timeout of 100 seconds, applied in
        /// GetRequestWithAuthenticationAsync.
        /// </summary>
        private const int REQUEST_TIMEOUT_MS = 100000;
        /// <summary>
        /// Default number of items asked for per page by the paged item and tracker children
        /// queries.
        /// </summary>
        private const int PAGESIZE = 50;
        /// <summary>
        /// Named logger for request URLs and API errors; debug output is written only when debug
        /// level is enabled for this name.
        /// </summary>
        private static readonly Logger _apiLogger = LogManager.GetLogger("ExtendedApiLogger");
        /// <summary>
        /// Put after ApiUrl in every URL built here, so each route becomes ApiUrl/v3/....
        /// </summary>
        private static readonly string[] REST_ROUTE_API_SEGMENTS = { "v3" };

        private readonly IAuthenticationProvider _authProvider;
        private readonly int _pageSize;
        private readonly int _requestTimeoutMS;

        /// <summary>
        /// One shared serializer with camel-case property names; it is set on every request, so PUT
        /// bodies such as SoftLock are sent as {"duration":...,"hard":...}, and it also parses
        /// error bodies in ExecuteGetAsync.
        /// </summary>
        private static readonly NewtonsoftJsonSerializer camelCaseSerializer = new NewtonsoftJsonSerializer(new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        });

        /// <summary>
        /// Body of the lock PUT; Hard is always false here, and Duration is the "h:mmh" text built
        /// in LockAsync.
        /// </summary>
        public record SoftLock(string Duration, bool Hard);

        /// <summary>
        /// A pageSize of zero or less is passed to the server unchanged, and the timeout is applied
        /// per request in milliseconds.
        /// </summary>
        public CodebeamerRestApiClient(IAuthenticationProvider authProvider, int requestTimeoutMS = REQUEST_TIMEOUT_MS, int pageSize = PAGESIZE)
        {
            _authProvider = authProvider;
            _requestTimeoutMS = requestTimeoutMS;
            _pageSize = pageSize;
        }

        public async Task<UserPageList<UserItem>> GetUsersAsync(bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegment("users", fullyEncode: false);
            // The IsDebugEnabled check keeps the interpolated URL string from being built when
            // debug logging is off; the same pattern repeats in every method.
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<UserPageList<UserItem>>(request, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<UserItem?> GetUserAsync(string userName, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}"
                .AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("users", "findByName").SetQueryParam("name", userName);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var resultItem = await ExecuteGetAsync<UserItem>(request, throwException, cancellationToken).ConfigureAwait(false);
            return resultItem;
        }

        public async Task<UserRoles?> GetUserRolesAsync(int projectId, int userId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("projects", projectId, "members", userId, "permissions");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<UserRoles>(request, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<StreamItem[]> GetStreamsByProjectByAsync(int projectId, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("streams")
                .SetQueryParam("projectId", projectId)
                .SetQueryParam("page", 0)
                .SetQueryParam("pageSize", 500);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");

            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<StreamItem[]>(request, false, cancellationToken);
            // Errors are never thrown here (throwException is false), so a failed call or a null
            // body yields an empty array instead of null.
            return result ?? Array.Empty<StreamItem>();
        }

        public async Task<Tracker?> GetTrackerAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("trackers", trackerId);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<Tracker>(request, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<TrackerReference[]> GetTrackerIdsByProjectIdAsync(int projectId, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("projects", projectId, "trackers");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            // Errors always throw here, so callers get either the project's tracker references or
            // an ApiException.
            var result = await ExecuteGetAsync<TrackerReference[]>(request, true, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<TrackerTreeItem[]> GetTrackerTreeByProjectAndWorkingSetIdAsync(int projectId, int? workingSetId = null, bool flattenTree = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                                        .AppendPathSegments("trackers", "tree");
            // projectId is always sent; workingSetId is added only when given, so without it the
            // server decides which working set the tree uses.
            url = url.AppendQueryParam("projectId", projectId);
            if (workingSetId != null)
                url = url.AppendQueryParam("workingSetId", workingSetId.Value);

            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");

            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken).ConfigureAwait(false);
            var treeItems = await ExecuteGetAsync<TrackerTreeItem[]>(request, true, cancellationToken).ConfigureAwait(false);

            // A second request fetches the project's trackers so tree nodes can be matched by
            // tracker id and given the tracker's name.
            TrackerReference[] trackers = await GetTrackerIdsByProjectIdAsync(projectId, cancellationToken).ConfigureAwait(false);

            if (flattenTree)
            {
                // ToDictionary throws if the tracker list holds the same id twice. In flat mode,
                // folders are dropped and only nodes with a known tracker id remain, sorted by
                // their new name.
                var resultTreeItems = FlattenTrackerTree(treeItems!, trackers.ToDictionary(k => k.Id));
                return resultTreeItems.OrderBy(t => t.Text).ToArray();
            }

            // Tree mode keeps the hierarchy and renames matching nodes in place. Only the top
            // level is then filtered: a folder stays if its TrackersExists is true, and any node
            // with a TrackerId stays even if no tracker matched it.
            ResolveTrackers(treeItems!, trackers.ToDictionary(k => k.Id));
            return treeItems!.Where(t => ((t.IsFolder && t.TrackersExists) || t.TrackerId.HasValue)).ToArray();
        }

        /// <summary>
        /// Walks the tree depth first, sharing one list across the recursive calls. Example: a
        /// folder holding trackers 7 and 9, where only 7 is in trackersById, yields just the node
        /// for 7, renamed to tracker 7's name.
        /// </summary>
        private List<TrackerTreeItem> FlattenTrackerTree(TrackerTreeItem[] treeItems, Dictionary<int, TrackerReference> trackersById, List<TrackerTreeItem>? resultList = null)
        {
            if (resultList == null)
            {
                resultList = new List<TrackerTreeItem>();
            }

            // Lets the recursion stop on leaf nodes whose Items is null.
            if (treeItems == null)
            {
                return resultList;
            }

            foreach (var item in treeItems)
            {
                if (item.TrackerId.HasValue)
                {
                    if (trackersById.TryGetValue(item.TrackerId.Value, out var tracker))
                    {
                        item.Text = tracker.Name;
                        resultList.Add(item);
                    }
                }
                // Children are visited even when the parent was skipped, so trackers nested in
                // folders still reach the flat list.
                FlattenTrackerTree(item.Items!, trackersById, resultList);
            }
            return resultList;
        }

        /// <summary>
        /// Renames nodes in place depth first; a node whose tracker id is not in trackersById keeps
        /// its existing Text.
        /// </summary>
        private void ResolveTrackers(TrackerTreeItem[] items, IDictionary<int, TrackerReference> trackersById)
        {
            if (items == null || items.Length == 0)
            {
                return;
            }

            foreach (var item in items)
            {
                if (item.TrackerId.HasValue)
                {
                    if (trackersById.TryGetValue(item.TrackerId.Value, out var tracker))
                    {
                        item.Text = tracker.Name;
                    }
                }
                ResolveTrackers(item.Items!, trackersById);
                // Runs after the children have been resolved, so each node is checked bottom up,
                // with its whole subtree already processed.
                item.CheckForTrackers();
            }
        }

        /// <summary>
        /// Sends one request for the project's tracker list and then one schema request per
        /// tracker, so n trackers cost n + 1 calls, all of which throw on error.
        /// </summary>
        public async Task<HashSet<int>> GetTrackersWithSpecificFieldAsync(int projectId, string fieldNameToSearch, CancellationToken cancellationToken = default)
        {
            var trackersWithEaGuid = new HashSet<int>();
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("projects", projectId, "trackers");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<TrackerReference[]>(request, true, cancellationToken).ConfigureAwait(false);
            foreach (var trackerid in result!.Select(t => t.Id))
            {
                url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("trackers", trackerid, "schema");
                request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
                var trackerFields = await ExecuteGetAsync<TrackerField[]?>(request, true, cancellationToken).ConfigureAwait(false);
                // Field names are compared with ordinal, case-sensitive Equals; a tracker whose
                // schema came back null is skipped.
                if (trackerFields?.Any(f => f.Name.Equals(fieldNameToSearch)) == true)
                {
                    trackersWithEaGuid.Add(trackerid);
                }
            }
            return trackersWithEaGuid;
        }

        public async Task<StreamItem[]> GetStreamsAsync(CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("streams")
                .SetQueryParam("page", 0)
                .SetQueryParam("pageSize", 500);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");

            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<StreamItem[]>(request, false, cancellationToken);
            return result ?? Array.Empty<StreamItem>();
        }

        /// <summary>
        /// Errors are not thrown; any failure returns null, which callers must tell apart from an
        /// empty project array.
        /// </summary>
        public async Task<ProjectItem[]?> GetProjectsByStreamAsync(int streamId, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}"
                .AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("streams", streamId, "projects", "details");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<ProjectItem[]>(request, false, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<StreamTrackerVariant?> GetTrackerByStreamAsync(int trackerId, int streamId, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}"
                            .AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                            .AppendPathSegments("streams", streamId, "trackers", trackerId, "variant");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<StreamTrackerVariant>(request, false, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<int?> GetTrackerProjectIdAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("trackers", trackerId);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<Tracker>(request, throwException, cancellationToken).ConfigureAwait(false);
            // The whole tracker is fetched only to read its project id; null is returned when the
            // call failed with throwException false or the tracker has no project.
            return result?.Project?.Id;
        }

        public async Task<TrackerField[]> GetTrackerFieldsAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("trackers", trackerId, "fields");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<TrackerField[]>(request, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<TrackerPermissions?> GetTrackerPermissionsAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("trackers", trackerId, "fields", "permissions");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var result = await ExecuteGetAsync<TrackerPermissions>(request, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<List<ItemChildren>?> GetTrackerItemChildrenAsync(int trackerItemId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            // Paging starts at 1 here, unlike the stream calls that use page 0. page++ writes 1
            // into the URL and leaves 2 in the variable, so LoadDataPagedAsync asks for page 2
            // next.
            var page = 1;
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("items", trackerItemId, "children")
                .SetQueryParam("pageSize", _pageSize)
                .SetQueryParam("page", page++);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var result = await LoadDataPagedAsync<ItemChildrenResult, ItemChildren>(page, url, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<List<ItemChildren>?> GetTrackerChildrenAsync(int trackerId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var page = 1;
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("trackers", trackerId, "children")
                .SetQueryParam("pageSize", _pageSize)
                .SetQueryParam("page", page++);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var result = await LoadDataPagedAsync<ItemChildrenResult, ItemChildren>(page, url, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        public async Task<List<SearchedItem>?> QueryTrackerItemsAsync(string query, int? baselineId = null, bool throwException = false, CancellationToken cancellationToken = default)
        {
            // An empty or null query throws ArgumentException before any request is sent.
            ArgumentException.ThrowIfNullOrEmpty(query);
            var page = 1;
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                .AppendPathSegments("items", "query")
                .SetQueryParam("queryString", query)
                .SetQueryParam("pageSize", _pageSize)
                .SetQueryParam("page", page++);
            // baselineId is added only when given, so without it the query runs against whatever
            // the server uses by default.
            if (baselineId.HasValue)
                url = url.SetQueryParam("baselineId", baselineId);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var result = await LoadDataPagedAsync<ItemSearchResult, SearchedItem>(page, url, throwException, cancellationToken).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// Collects all pages into one list. The first page always throws on error, while later
        /// pages follow throwException. Example with Total 120 and page size 50: the first call
        /// gives 50 items, then pages 2 and 3 bring the count to 100 and 120, and the loop ends.
        /// </summary>
        private async Task<List<TValue>?> LoadDataPagedAsync<TPaged, TValue>(int page, Url url, bool throwException, CancellationToken cancellationToken)
            where TPaged : IItemPagedResult<TValue>
        {
            var result = new List<TValue>();
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var pagedResult = await ExecuteGetAsync<TPaged>(request, true, cancellationToken).ConfigureAwait(false);
            if (pagedResult != null)
            {
                result.AddRange(pagedResult.Items);
                while (pagedResult.Total > result.Count)
                {
                    // Flurl's Url.SetQueryParam changes this Url in place, so the same url object
                    // is requested again with the next page number.
                    url.SetQueryParam("page", page++);
                    request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
                    pagedResult = await ExecuteGetAsync<TPaged>(request, throwException, cancellationToken).ConfigureAwait(false);
                    // An empty or failed page stops the loop, so a Total larger than the items
                    // actually served cannot cause endless requests; the items gathered so far are
                    // returned.
                    if (pagedResult == null || !pagedResult.Items.Any())
                        break;
                    result.AddRange(pagedResult.Items);
                }
            }
            return result;
        }

        public async Task<(bool exists, LockInfo? lockInfo)> GetLockInfoAsync(int trackerItemId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("items", trackerItemId, "lock");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            var lockInfo = await ExecuteGetAsync<LockInfo>(request, throwException, cancellationToken);
            // exists means lock data came back; with throwException false, a failed request also
            // gives (false, null).
            return (lockInfo != null, lockInfo);
        }

        public async Task<(bool success, string message)> UpdateFieldValuesAsync(int trackerItemId,
            UpdateTrackerItemField updateTrackerItemField,
            bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS)
            .AppendPathSegments("items", trackerItemId, "fields").SetQueryParam("quietMode", true);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            // AllowAnyHttpStatus stops Flurl from throwing on non-2xx responses, so with
            // throwException false every status reaches the switch below.
            if (!throwException)
                request = request.AllowAnyHttpStatus();
            var response = await request.PutJsonAsync(updateTrackerItemField).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                // Only 200 counts as success; any other status, including other 2xx codes, falls
                // to the default branch.
                case 200:
                    return (true, string.Empty);
                case 423: //http.Locked
                    // ReadFromJsonAsync from System.Net.Http.Json parses the error body with web
                    // defaults, so JSON property names match case-insensitively.
                    var lockedErrorResult = await response.ResponseMessage.Content.ReadFromJsonAsync<ResponseMessage>();
                    if (throwException)
                        throw new ApiException(response.StatusCode, lockedErrorResult?.Message ?? string.Empty);
                    return (false, lockedErrorResult?.Message ?? string.Empty);
                default:
                    var errorResult = await response.ResponseMessage.Content.ReadFromJsonAsync<ResponseMessage>();
                    if (throwException)
                    {
                        var statusCode = response.StatusCode;
                        throw new ApiException(statusCode, $"Error updating fields for item with id {trackerItemId}: {errorResult?.Message}");
                    }
                    // The failure is logged as a warning, and the caller also gets the same error
                    // text.
                    _apiLogger.Warn($"UpdateFieldValuesAsync({trackerItemId}) - cannot update fields: {errorResult?.Message}");
                    return (false, $"Error updating fields for item with id {trackerItemId}: {errorResult?.Message}");
            }
        }

        public async Task<(bool success, string systeMessage)> LockAsync(
            int trackerItemId, TimeSpan lockDuration, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("items", trackerItemId, "lock");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            // Builds hours and zero-padded minutes plus "h". Example: 90 minutes gives Hours 1 and
            // Minutes 30, so "1:30h"; 5 minutes gives "0:05h".
            var duration = $"{lockDuration.Hours}:{lockDuration.Minutes:00}h";
            if (!throwException)
                request = request.AllowAnyHttpStatus();
            // Every lock sent here is a soft lock, since Hard is false.
            var response = await request.PutJsonAsync(new SoftLock(duration, false), HttpCompletionOption.ResponseContentRead, default);
            if (response.StatusCode == 200)
                return (true, string.Empty);

            // With throwException false, any status other than 200 reaches this point; the message
            // from the error body is logged and returned.
            var errorResult = await response.ResponseMessage.Content.ReadFromJsonAsync<ResponseMessage>();
            _apiLogger.Warn($"LockAsync({trackerItemId}) - cannot lock tracker item: {errorResult?.Message}");
            return (false, errorResult?.Message);
        }

        public async Task<(bool success, string systeMessage)> UnLockAsync(
            int trackerItemId, bool throwException = false, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}".AppendPathSegments(REST_ROUTE_API_SEGMENTS).AppendPathSegments("items", trackerItemId, "lock");
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            if (!throwException)
                request = request.AllowAnyHttpStatus();
            // DELETE on the same lock route used by LockAsync releases the lock; like LockAsync,
            // only status 200 is treated as success.
            var response = await request.DeleteAsync();
            if (response.StatusCode == 200)
                return (true, string.Empty);

            var errorResult = await response.ResponseMessage.Content.ReadFromJsonAsync<ResponseMessage>();
            _apiLogger.Warn($"UnLockAsync({trackerItemId}) - cannot unlock tracker item: {errorResult?.Message}");
            return (false, errorResult?.Message);
        }

        public async Task<bool> TrackerItemExistsAsync(int trackerItemId, CancellationToken cancellationToken = default)
        {
            var url = $"{_authProvider.ApiUrl}"
                            .AppendPathSegments(REST_ROUTE_API_SEGMENTS)
                            .AppendPathSegments("items", trackerItemId);
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenApi] Request-Url: {url}");
            var request = await GetRequestWithAuthenticationAsync(url, cancellationToken);
            // The body is parsed into a plain dictionary, so no item model is needed. Because
            // throwException is false, most HTTP errors (404, 403 and others) return null and so
            // false, while timeouts and 429 responses still throw.
            var result = await ExecuteGetAsync<Dictionary<string, object>>(request, false, cancellationToken).ConfigureAwait(false);
            return result != null;
        }

        /// <summary>
        /// Central GET helper. It returns the parsed body, returns default(T) for HTTP errors when
        /// throwException is false, and throws ApiException for timeouts, transport failures and
        /// 429 responses no matter what the flag says.
        /// </summary>
        private async Task<T?> ExecuteGetAsync<T>(IFlurlRequest request, bool throwException, CancellationToken cancellationToken)
        {
            try
            {
                // Redirects are not followed, so each request targets only the URL that was built.
                var response = await request
                    .WithAutoRedirect(false)
                    .GetJsonAsync<T>(HttpCompletionOption.ResponseContentRead, cancellationToken)
                    .ConfigureAwait(false);
                return response;
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes through unchanged, so callers see
                // OperationCanceledException, not ApiException.
                throw;
            }
            catch (FlurlHttpTimeoutException)
            {
                if (_apiLogger.IsDebugEnabled)
                    _apiLogger.Debug("[OpenApi] Api-Error: Timeout");
                var exceptionMessage = string.Empty;
                throw new ApiException(HTTPERROR_TIMEOUT, exceptionMessage);
            }
            catch (FlurlHttpException e)
            {
                if (_apiLogger.IsDebugEnabled)
                {
                    _apiLogger.Debug($"[OpenApi] Api-StatusCode: {e.StatusCode}");
                    _apiLogger.Debug($"[OpenApi] Api-Error: {e.Message}");
                }

                // Unwraps a cancellation that Flurl wrapped, so it reaches the caller as a plain
                // OperationCanceledException.
                if (e.InnerException is OperationCanceledException operationCanceledException)
                {
                    throw operationCanceledException;
                }
                // -1 stands in for the status code when no response was received.
                var httpStatusCode = e.StatusCode ?? -1;
                string errorMessage = e.Message ?? string.Empty;
                // Transport failures with no HTTP response always throw, ignoring throwException;
                // DNS and connection errors get a message naming the configured ApiUrl.
                if (e.InnerException is HttpRequestException innerHttpRequestException)
                {
                    errorMessage = innerHttpRequestException.Message;
                    switch (innerHttpRequestException.HttpRequestError)
                    {
                        case HttpRequestError.NameResolutionError:
                        case HttpRequestError.ConnectionError:
                            errorMessage = $"Cannot connect to server '{_authProvider.ApiUrl}'";
                            break;
                    }
                    throw new ApiException(innerHttpRequestException.HttpRequestError, errorMessage!);
                }
                // Reached only for HTTP error responses. The cached client id token is dropped, so
                // the next request fetches fresh credentials.
                _authProvider.RemoveClientIdTokenFromCache();
                if (e.Call.HttpResponseMessage.Content != null)
                {
                    // If the server's error body parses as a ResponseMessage with a message, that
                    // message replaces Flurl's; parse failures are ignored and Flurl's text is
                    // kept.
                    var reason = await e.Call.HttpResponseMessage.Content.ReadAsStringAsync();
                    try
                    {
                        var apiError = camelCaseSerializer.Deserialize<ResponseMessage>(reason);
                        if (apiError != null && !string.IsNullOrEmpty(apiError.Message))
                        {
                            errorMessage = apiError.Message;
                        }
                    }
                    catch
                    {
                    }
                }

                // 429 always throws, so callers that pass throwException false still learn about
                // rate limiting instead of getting a null that looks like "not found".
                if (!throwException && httpStatusCode != 429) // 429 - TooManyRequests (throw always a ApiException)
                {
                    _apiLogger.Warn($"Error executing query (statuscode: {httpStatusCode}): {errorMessage} - throwException is set to false");
                    // default(T) is null for the reference and nullable types used by the callers
                    // here.
                    return default(T);
                }

                throw new ApiException(httpStatusCode, errorMessage!);
            }
            catch (Exception ex)  // in case of an json deserializationerror or flurl error/exception -> no mapping to apierror
            {
                if (_apiLogger.IsDebugEnabled)
                    _apiLogger.Debug($"[OpenApi] Api-Error: General exception - '{ex.Message}'");
                throw;
            }
        }

        /// <summary>
        /// Builds an authenticated request for the given URL. Bearer tokens are used for access tokens and
        /// OpenID Connect and basic auth for username and password; any other authentication type throws
        /// NotImplementedException. The configuration is fetched on every call, so each request
        /// carries the provider's current credentials.
        /// </summary>
        private async Task<IFlurlRequest> GetRequestWithAuthenticationAsync(Url url, CancellationToken cancellationToken = default)
        {
            var authConfiguration = await _authProvider.GetOpenApiConfigurationAsync(token: default);
            var wfr = _authProvider.AuthenticationType switch
            {
                AuthenticationType.AccessToken => url.WithOAuthBearerToken(authConfiguration.AccessToken),
                AuthenticationType.OpenIdConnect => url.WithOAuthBearerToken(authConfiguration.AccessToken),
                AuthenticationType.UsernameAndPassword => url.WithBasicAuth(authConfiguration.Username, authConfiguration.Password),
                _ => throw new NotImplementedException($"{_authProvider.AuthenticationType}")
            };
            // The timeout is set on each request, so a FlurlHttpTimeoutException in
            // ExecuteGetAsync refers to this limit.
            wfr.WithTimeout(TimeSpan.FromMilliseconds(_requestTimeoutMS));
            // Setting the shared serializer makes both response parsing and request bodies use
            // camel-case Newtonsoft settings.
            wfr.Settings.JsonSerializer = camelCaseSerializer;
            return wfr;
        }
    }
}
