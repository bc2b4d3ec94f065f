/*
 * Wraps two POST endpoints of a remote traceability REST service, one returning the initial list
 * of traceability items for a filter and one returning the relations of the next level, each in
 * four forms: sync or async, and either the data alone or the full response. Each data-only method
 * delegates to its matching WithHttpInfo method, which builds a RequestOptions with JSON headers,
 * optional paging query parameters, the filter as body and authorization headers, then hands it to
 * the injected client. The shared Configuration supplies base path and credentials. The
 * ExceptionFactory delegate turns each response into an exception or null before the response is
 * returned. Synchronous calls also write their arguments and the serialized result to the NLog
 * logger named ExtendedApiLogger.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using MelteBex.Components.Codebeamer.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

using Newtonsoft.Json;
using NLog;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Holds no per-call state; every request reads the Client or AsynchronousClient, the
    /// Configuration and the ExceptionFactory properties, so reassigning them affects later calls
    /// on the same instance.
    /// </summary>
    public class TraceabilityApi : ITraceabilityApi
    {
        /// <summary>
        /// One static logger shared by all instances; only the synchronous WithHttpInfo methods
        /// write to it, at Debug level.
        /// </summary>
        private static readonly Logger _apiLogger = LogManager.GetLogger("ExtendedApiLogger");
        /// <summary>
        /// This initial delegate returns null for every response, but every constructor replaces it
        /// with the configuration's default factory, so it only matters if nothing else is
        /// assigned.
        /// </summary>
        private AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Passes a null base path on, so the base path comes from whatever the merge with the
        /// global configuration yields.
        /// </summary>
        public TraceabilityApi() : this((string)null)
        {
        }

        /// <summary>
        /// Merges the global configuration with a new one carrying only this base path, then builds
        /// separate sync and async clients from the merged base path.
        /// </summary>
        public TraceabilityApi(string basePath)
        {
            // The global instance is passed first and the local configuration second, so the
            // merged result is what both clients and all later requests use.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration { BasePath = basePath }
            );
            // Both fields get their own ApiClient instance built from the same merged base path.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Same as the base-path constructor but merges a full caller-supplied configuration over
        /// the global one.
        /// </summary>
        public TraceabilityApi(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration configuration)
        {
            // Rejected before merging, so a null configuration never reaches MergeConfigurations.
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Used when the caller supplies its own clients; the configuration is stored as given,
        /// without merging with the global instance, and each of the three arguments must be
        /// non-null.
        /// </summary>
        public TraceabilityApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, AlraNex.Connect.Codebeamer.Components.OpenApi.Client.IReadableConfiguration configuration)
        {
            if (client == null)
                throw new ArgumentNullException("client");
            if (asyncClient == null)
                throw new ArgumentNullException("asyncClient");
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            // The sync client serves only the WithHttpInfo methods and the async client only the
            // Async methods, so a test can stub each separately.
            this.Client = client;
            this.AsynchronousClient = asyncClient;
            this.Configuration = configuration;
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Used by the two Async WithHttpInfo methods for PostAsync.
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// Used by the two synchronous WithHttpInfo methods for Post.
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// Reads through to Configuration, so it reflects any later assignment to that property.
        /// </summary>
        public String GetBasePath()
        {
            return this.Configuration.BasePath;
        }

        /// <summary>
        /// Source of base path, username, password, API key and access token for every request,
        /// read fresh on each call.
        /// </summary>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Called once per response with the operation name; a non-null return is thrown, and a
        /// null return lets the response pass through.
        /// </summary>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ExceptionFactory ExceptionFactory
        {
            get
            {
                // Only a single-target delegate is allowed: a multicast delegate would return only
                // its last target's result, so reading the property then throws instead.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Returns only the Data of the full response; errors surface as whatever exception the
        /// ExceptionFactory produced inside the WithHttpInfo call.
        /// </summary>
        public List<TraceabilityItem> GetTraceabilityInitialItemIds(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0)
        {
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TraceabilityItem>> localVarResponse = GetTraceabilityInitialItemIdsWithHttpInfo(traceabilityInitialLevelFilter, pageSize, pageNo);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Sends the filter as the JSON body of a POST to /v3/traceability/items, adds pageSize and
        /// pageNo as query parameters when set, and returns the typed response after the
        /// ExceptionFactory check.
        /// </summary>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TraceabilityItem>> GetTraceabilityInitialItemIdsWithHttpInfo(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0)
        {
            string methodExecutionLog = "";
            // The filter's text is added before the null check, so a null filter adds an empty
            // value to the log string, which is then discarded by the throw.
            methodExecutionLog = methodExecutionLog + "traceabilityInitialLevelFilter:" + (traceabilityInitialLevelFilter == null ? null : traceabilityInitialLevelFilter.ToString()) + ", ";
            // verify the required parameter 'traceabilityInitialLevelFilter' is set
            if (traceabilityInitialLevelFilter == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'traceabilityInitialLevelFilter' when calling TraceabilityApi->GetTraceabilityInitialItemIds");
            // A null nullable int concatenates as an empty string, so an unset paging value shows
            // as "pageSize:" with nothing after it.
            methodExecutionLog = methodExecutionLog + "pageSize:" + pageSize + ", ";
            methodExecutionLog = methodExecutionLog + "pageNo:" + pageNo + ", ";

            // Trims the trailing ", " left by the last append; for example
            // "traceabilityInitialLevelFilter:F, pageSize:25, pageNo:2, " becomes
            // "traceabilityInitialLevelFilter:F, pageSize:25, pageNo:2". The string always has at
            // least the first label, so the check always holds here.
            if (methodExecutionLog.Length >= 2)
                methodExecutionLog = methodExecutionLog.Substring(0, methodExecutionLog.Length - 2);

            // Logs the call in a call-like form, e.g.
            // TraceabilityApi.GetTraceabilityInitialItemIds(traceabilityInitialLevelFilter:F,
            // pageSize:25, pageNo:2);
            _apiLogger.Debug($"[OpenAPI] TraceabilityApi.GetTraceabilityInitialItemIds({methodExecutionLog});");

            // A new options object per call, so headers and query parameters never leak between
            // requests.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // Both request and response bodies are JSON; these lists feed the header selection
            // below.
            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };


            // The header is added only if the selection returns a value, so the request may go out
            // without a Content-Type header.
            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // Paging parameters are optional; when null they are left out of the query string
            // entirely rather than sent empty.
            if (pageSize != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            if (pageNo != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "pageNo", pageNo));

            // The filter object becomes the request body; serializing it is left to the client.
            localVarRequestOptions.Data = traceabilityInitialLevelFilter;

            // Operation and OperationIndex travel with the request so the client can tell which
            // API call it is serving.
            localVarRequestOptions.Operation = "TraceabilityApi.GetTraceabilityInitialItemIds";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The Basic value is "Basic " plus Base64 of "username:password"; for example
                // username "a" and password "b" give "Basic YTpi".
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (codeBeamerAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The API key, with any prefix the configuration adds, is checked and fetched with
                // two separate calls to GetApiKeyWithPrefix.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is added only when no Authorization header was set by the two
                // earlier steps.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TraceabilityItem>> localVarResponse = this.Client.Post<List<TraceabilityItem>>("/v3/traceability/items", localVarRequestOptions, this.Configuration);

            // Status code and content are captured before the factory check so the log entry can
            // be built from them.
            var localVarStatusCode = localVarResponse.StatusCode;
            // Content is serialized back to a JSON string only for the log entry; the returned
            // response keeps its typed data.
            var localVarContentJson = JsonConvert.SerializeObject(localVarResponse.Content);
            // The exception is created first but thrown only after the result is logged, so failed
            // calls also leave a Debug entry.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetTraceabilityInitialItemIds", localVarResponse);
                // A string-typed copy of the response carries status, headers, serialized content
                // and raw content, so one log format serves any response type.
                var apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarStatusCode, localVarResponse.Headers, localVarContentJson, localVarResponse.RawContent);
                _apiLogger.Debug($"[OpenAPI] ApiResult: {JsonConvert.SerializeObject(apiResponse, Formatting.None)}");
                if (exception != null) throw exception;
            }

            // Reached only when the factory returned null; the caller gets status, headers and
            // typed Data.
            return localVarResponse;
        }

        /// <summary>
        /// Async counterpart of GetTraceabilityInitialItemIds; it forwards operationIndex and the
        /// cancellation token and unwraps Data.
        /// </summary>
        public async System.Threading.Tasks.Task<List<TraceabilityItem>> GetTraceabilityInitialItemIdsAsync(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // ConfigureAwait(false) avoids resuming on the caller's synchronization context.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TraceabilityItem>> localVarResponse = await GetTraceabilityInitialItemIdsWithHttpInfoAsync(traceabilityInitialLevelFilter, pageSize, pageNo, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Builds the same request as the synchronous version and posts it through
        /// AsynchronousClient with the cancellation token, but writes no log entries.
        /// </summary>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TraceabilityItem>>> GetTraceabilityInitialItemIdsWithHttpInfoAsync(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'traceabilityInitialLevelFilter' is set
            if (traceabilityInitialLevelFilter == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'traceabilityInitialLevelFilter' when calling TraceabilityApi->GetTraceabilityInitialItemIds");

            // From here to the ExceptionFactory check the steps match the synchronous method:
            // headers, optional paging, body, operation info, then authorization.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };


            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            if (pageSize != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            if (pageNo != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "pageNo", pageNo));

            localVarRequestOptions.Data = traceabilityInitialLevelFilter;

            localVarRequestOptions.Operation = "TraceabilityApi.GetTraceabilityInitialItemIds";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (codeBeamerAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<List<TraceabilityItem>>("/v3/traceability/items", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // Without the logging step the exception, if any, is thrown right after the factory
            // returns it.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetTraceabilityInitialItemIds", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Returns only the Data of the relations response, a TraceabilityResult rather than a
        /// list.
        /// </summary>
        public TraceabilityResult GetTraceabilityLevelItemIds(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0)
        {
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TraceabilityResult> localVarResponse = GetTraceabilityLevelItemIdsWithHttpInfo(traceabilityLevelFilter, itemsOnLevel, itemsFromPreviousItem);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Sends the level filter as the JSON body of a POST to /v3/traceability/relations, with
        /// optional itemsOnLevel and itemsFromPreviousItem query parameters; the steps otherwise
        /// follow GetTraceabilityInitialItemIdsWithHttpInfo.
        /// </summary>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TraceabilityResult> GetTraceabilityLevelItemIdsWithHttpInfo(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0)
        {
            string methodExecutionLog = "";
            // As in the initial-items method, the log string is started before the
            // required-parameter check.
            methodExecutionLog = methodExecutionLog + "traceabilityLevelFilter:" + (traceabilityLevelFilter == null ? null : traceabilityLevelFilter.ToString()) + ", ";
            // verify the required parameter 'traceabilityLevelFilter' is set
            if (traceabilityLevelFilter == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'traceabilityLevelFilter' when calling TraceabilityApi->GetTraceabilityLevelItemIds");
            // For itemsOnLevel 50 and itemsFromPreviousItem unset the log reads "itemsOnLevel:50,
            // itemsFromPreviousItem:" once the trailing separator is trimmed.
            methodExecutionLog = methodExecutionLog + "itemsOnLevel:" + itemsOnLevel + ", ";
            methodExecutionLog = methodExecutionLog + "itemsFromPreviousItem:" + itemsFromPreviousItem + ", ";

            // Removes the final ", " so the logged argument list ends cleanly.
            if (methodExecutionLog.Length >= 2)
                methodExecutionLog = methodExecutionLog.Substring(0, methodExecutionLog.Length - 2);

            _apiLogger.Debug($"[OpenAPI] TraceabilityApi.GetTraceabilityLevelItemIds({methodExecutionLog});");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };


            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // Each limit is sent only when given; null means the parameter is absent from the
            // query string.
            if (itemsOnLevel != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "itemsOnLevel", itemsOnLevel));
            if (itemsFromPreviousItem != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "itemsFromPreviousItem", itemsFromPreviousItem));

            // The level filter is the request body; the counts above only shape the query string.
            localVarRequestOptions.Data = traceabilityLevelFilter;

            localVarRequestOptions.Operation = "TraceabilityApi.GetTraceabilityLevelItemIds";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (codeBeamerAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TraceabilityResult> localVarResponse = this.Client.Post<TraceabilityResult>("/v3/traceability/relations", localVarRequestOptions, this.Configuration);

            // Captured for the log entry built inside the factory check.
            var localVarStatusCode = localVarResponse.StatusCode;
            var localVarContentJson = JsonConvert.SerializeObject(localVarResponse.Content);
            // As in the initial-items call, the result is logged before any exception from the
            // factory is thrown.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetTraceabilityLevelItemIds", localVarResponse);
                var apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarStatusCode, localVarResponse.Headers, localVarContentJson, localVarResponse.RawContent);
                _apiLogger.Debug($"[OpenAPI] ApiResult: {JsonConvert.SerializeObject(apiResponse, Formatting.None)}");
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Async counterpart of GetTraceabilityLevelItemIds; forwards every argument including the
        /// cancellation token and unwraps Data.
        /// </summary>
        public async System.Threading.Tasks.Task<TraceabilityResult> GetTraceabilityLevelItemIdsAsync(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TraceabilityResult> localVarResponse = await GetTraceabilityLevelItemIdsWithHttpInfoAsync(traceabilityLevelFilter, itemsOnLevel, itemsFromPreviousItem, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Async relations request: same request building as the synchronous version, sent through
        /// AsynchronousClient.PostAsync, with no debug logging.
        /// </summary>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TraceabilityResult>> GetTraceabilityLevelItemIdsWithHttpInfoAsync(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'traceabilityLevelFilter' is set
            if (traceabilityLevelFilter == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'traceabilityLevelFilter' when calling TraceabilityApi->GetTraceabilityLevelItemIds");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };


            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // Optional query parameters, skipped when null, just as in the synchronous relations
            // method.
            if (itemsOnLevel != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "itemsOnLevel", itemsOnLevel));
            if (itemsFromPreviousItem != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "itemsFromPreviousItem", itemsFromPreviousItem));

            localVarRequestOptions.Data = traceabilityLevelFilter;

            localVarRequestOptions.Operation = "TraceabilityApi.GetTraceabilityLevelItemIds";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (codeBeamerAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<TraceabilityResult>("/v3/traceability/relations", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // A non-null exception from the factory is thrown here; otherwise the full response is
            // returned below.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetTraceabilityLevelItemIds", localVarResponse);
                if (exception != null) throw exception;
            }

            // The caller receives status, headers and the deserialized TraceabilityResult.
            return localVarResponse;
        }
    }
}
