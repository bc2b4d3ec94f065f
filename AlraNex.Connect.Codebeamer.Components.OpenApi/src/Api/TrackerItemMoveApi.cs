using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using Newtonsoft.Json;
using AlraNex.Connect.Common.Authentication.Api;
using NLog;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class TrackerItemMoveApi : ITrackerItemMoveApi
    {
        private static readonly Logger _apiLogger = LogManager.GetLogger("ExtendedApiLogger");
        /// <summary>
        /// Starts as a factory that never yields an exception. Every constructor replaces it with
        /// the default factory, so error mapping is only skipped if a caller sets this to null.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemMoveApi"/> class
        /// using Configuration object
        /// </summary>
        /// <returns></returns>
        public TrackerItemMoveApi() : this((string)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemMoveApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="basePath"></param>
        /// <returns></returns>
        public TrackerItemMoveApi(String basePath)
        {
            // The global configuration is combined with one that carries only the base path. The
            // resulting BasePath is then used to build both clients.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration { BasePath = basePath}
            );
            // The synchronous and asynchronous clients are separate ApiClient instances built on
            // the same base path.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemMoveApi"/> class
        /// </summary>
        /// <returns></returns>
        public TrackerItemMoveApi(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration configuration)
        {
            // Fails fast on a null configuration, before the global settings are combined with it.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // The settings passed in are combined with the global instance, rather than used as
            // they stand.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemMoveApi"/> class
        /// using a ApiClient
        /// </summary>
        /// <param name="client">An instance of ApiClient (optional)</param>
        /// <param name="asyncClient">An instance of ApiClient (optional)</param>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public TrackerItemMoveApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, AlraNex.Connect.Codebeamer.Components.OpenApi.Client.IReadableConfiguration configuration)
        {
            // This constructor stores the given clients and configuration directly, without
            // combining them with the global configuration.
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            this.Client = client;
            this.AsynchronousClient = asyncClient;
            // The caller keeps ownership of this configuration object. Changes the caller makes to
            // it later are seen by every call, because the credentials are read on each request.
            this.Configuration = configuration;
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// The client for accessing this underlying API asynchronously.
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// The client for accessing this underlying API synchronously.
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            // This reads the current Configuration, so it reflects any later replacement of that
            // property.
            return this.Configuration.BasePath;
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ExceptionFactory ExceptionFactory
        {
            get
            {
                // Only a single delegate is allowed, because each call expects one exception (or
                // null) back; a multicast delegate would return just the last handler's result, so
                // it is rejected when read rather than when set.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Get tracker move field-mapping. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceTrackerId">ID of the source tracker, where items will be moved from.</param>
        /// <param name="targetTrackerId">ID of the target tracker, where items will be moved to.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItemFieldMappingInfo</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo GetItemMoveFieldMapping(int sourceTrackerId, int targetTrackerId, int operationIndex = 0)
        {
            // The synchronous wrapper returns only the typed body. Call the WithHttpInfo variant
            // to see the status code and headers.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo> localVarResponse = GetItemMoveFieldMappingWithHttpInfo(sourceTrackerId, targetTrackerId);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get tracker move field-mapping. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceTrackerId">ID of the source tracker, where items will be moved from.</param>
        /// <param name="targetTrackerId">ID of the target tracker, where items will be moved to.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItemFieldMappingInfo</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo> GetItemMoveFieldMappingWithHttpInfo(int sourceTrackerId, int targetTrackerId, int operationIndex = 0)
        {
            string requestString = "";
            requestString += $"sourceTrackerId:{sourceTrackerId}, ";
            requestString += $"targetTrackerId:{targetTrackerId}, ";
            // Each parameter is appended with a trailing ", ", and the last one is cut here. For
            // example, source 3 and target 7 give "sourceTrackerId:3, targetTrackerId:7, ", which
            // becomes "sourceTrackerId:3, targetTrackerId:7".
            if (requestString.Length >= 2)
            {
                requestString = requestString.Substring(0, requestString.Length - 2); // remove ", " which was added in the last step
            }
            // Tracker ids are written at Debug level to the ExtendedApiLogger named logger, so
            // they only appear when that logger is enabled at Debug.
            _apiLogger.Debug($"[OpenAPI] TrackerItemMoveApi.GetItemMoveFieldMapping({requestString});");
            
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // A GET sends no body, so no content type is offered. The header is only added if the
            // selector returns a value.
            String[] _contentTypes = new String[] {
                };
            String[] _accepts = new String[] {
                    "application/json", 
                    "*/*"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);
            }

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);
            }

            // Both ids are sent as query parameters with no collection format, since each is a
            // single integer.
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "sourceTrackerId", sourceTrackerId));
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "targetTrackerId", targetTrackerId));

            // The operation name and index go to the client with the request options. They are not
            // used for the URL.
            localVarRequestOptions.Operation = "TrackerItemMoveApi.GetItemMoveFieldMapping";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
            
            // make the HTTP request
            var localVarResponse = this.Client.Get<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo>("/v3/items/move/field-mapping", localVarRequestOptions, this.Configuration);
            
            var statusCode = localVarResponse.StatusCode;
            // The deserialized content is serialized back to JSON only for the debug log. The
            // returned response keeps its typed Data.
            var content = JsonConvert.SerializeObject(localVarResponse.Content);
            // The result is logged only inside this block, so setting ExceptionFactory to null
            // also turns off the ApiResult debug line.
            if (ExceptionFactory != null)
            {
                var ex = ExceptionFactory("GetItemMoveFieldMapping", localVarResponse);
                // The log is built from a string-typed copy of the response, with the content
                // already serialized to JSON, so the whole result fits on one line.
                var tempResponse = new ApiResponse<string>(statusCode, localVarResponse.Headers, content, localVarResponse.RawContent);
                // The result is logged before the exception is thrown, so failing responses also
                // appear in the debug log.
                _apiLogger.Debug($"[OpenAPI] ApiResult: {JsonConvert.SerializeObject(tempResponse, Formatting.None)}");
                if (ex != null)
                {
                    throw ex;
                }
            }
 
            return localVarResponse;
        }

        /// <summary>
        /// Get tracker move field-mapping. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceTrackerId">ID of the source tracker, where items will be moved from.</param>
        /// <param name="targetTrackerId">ID of the target tracker, where items will be moved to.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemFieldMappingInfo</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo> GetItemMoveFieldMappingAsync(int sourceTrackerId, int targetTrackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) avoids resuming on the caller's synchronization context, so
            // blocking on this task from a UI thread does not deadlock.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo> localVarResponse = await GetItemMoveFieldMappingWithHttpInfoAsync(sourceTrackerId, targetTrackerId, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Get tracker move field-mapping. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceTrackerId">ID of the source tracker, where items will be moved from.</param>
        /// <param name="targetTrackerId">ID of the target tracker, where items will be moved to.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemFieldMappingInfo)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo>> GetItemMoveFieldMappingWithHttpInfoAsync(int sourceTrackerId, int targetTrackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                };
            String[] _accepts = new String[] {
                    "application/json", 
                    "*/*"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);
            }

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);
            }

            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "sourceTrackerId", sourceTrackerId));
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "targetTrackerId", targetTrackerId));

            localVarRequestOptions.Operation = "TrackerItemMoveApi.GetItemMoveFieldMapping";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo>("/v3/items/move/field-mapping", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // The asynchronous path writes no request or result log lines. Only the synchronous
            // methods trace through ExtendedApiLogger.
            if (ExceptionFactory != null)
            {
                var exception = ExceptionFactory("GetItemMoveFieldMapping", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Move tracker items. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemMoveRequest">Parameters for moving tracker items.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>JobReference</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference MoveTrackerItems(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0)
        {
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> localVarResponse = MoveTrackerItemsWithHttpInfo(trackerItemMoveRequest);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Move tracker items. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemMoveRequest">Parameters for moving tracker items.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of JobReference</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> MoveTrackerItemsWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0)
        {
            string requestString = "";
            // This runs before the null check below. A null request is therefore formatted as an
            // empty value, but it never reaches the log because the check throws first.
            requestString += $"trackerItemMoveRequest:{trackerItemMoveRequest}, ";

            // verify the required parameter 'trackerItemMoveRequest' is set
            if (trackerItemMoveRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemMoveRequest' when calling TrackerItemMoveApi->MoveTrackerItems");

            // The string always ends with ", " at this point, so the trim always applies. For
            // example, "trackerItemMoveRequest:X, " becomes "trackerItemMoveRequest:X".
            if (requestString.Length >= 2)
            {
                requestString = requestString.Substring(0, requestString.Length - 2); // remove ", " which was added in the last step
            }
            _apiLogger.Debug($"[OpenAPI] TrackerItemMoveApi.MoveTrackerItems({requestString});");
            
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                    "application/json"
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);
            }

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);
            }

            // The move request is the JSON body of the POST. The server replies with a
            // JobReference, which tracks the move job.
            localVarRequestOptions.Data = trackerItemMoveRequest;

            localVarRequestOptions.Operation = "TrackerItemMoveApi.MoveTrackerItems";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
            
            // make the HTTP request
            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference>("/v3/items/move", localVarRequestOptions, this.Configuration);
            
            var statusCode = localVarResponse.StatusCode;
            var content = JsonConvert.SerializeObject(localVarResponse.Content);
            if (ExceptionFactory != null)
            {
                var ex = ExceptionFactory("MoveTrackerItems", localVarResponse);
                var tempResponse = new ApiResponse<string>(statusCode, localVarResponse.Headers, content, localVarResponse.RawContent);
                // The response is logged before the exception is thrown, so a rejected move still
                // leaves its status and raw content in the debug log.
                _apiLogger.Debug($"[OpenAPI] ApiResult: {JsonConvert.SerializeObject(tempResponse, Formatting.None)}");
                if (ex != null)
                {
                    throw ex;
                }
            }
 
            return localVarResponse;
        }

        /// <summary>
        /// Move tracker items. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemMoveRequest">Parameters for moving tracker items.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of JobReference</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> MoveTrackerItemsAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // The returned JobReference identifies the server-side move job. Completion of this
            // task does not mean the items have finished moving.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> localVarResponse = await MoveTrackerItemsWithHttpInfoAsync(trackerItemMoveRequest, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Move tracker items. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemMoveRequest">Parameters for moving tracker items.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (JobReference)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference>> MoveTrackerItemsWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // verify the required parameter 'trackerItemMoveRequest' is set
            if (trackerItemMoveRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemMoveRequest' when calling TrackerItemMoveApi->MoveTrackerItems");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                    "application/json"
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);
            }

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
            {
                    localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);
            }

            localVarRequestOptions.Data = trackerItemMoveRequest;

            localVarRequestOptions.Operation = "TrackerItemMoveApi.MoveTrackerItems";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference>("/v3/items/move", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            if (ExceptionFactory != null)
            {
                var exception = ExceptionFactory("MoveTrackerItems", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemMoveApi"/> class
        /// using an OpenAPI configuration object.
        /// </summary>
        /// <param name="configuration">The configuration object.</param>
        public TrackerItemMoveApi(IOpenApiConfiguration configuration)
        {
            // A default TimeSpan is passed, so the combined configuration receives a zero timeout
            // value from this constructor.
            Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurationsOpenApi(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                configuration,
                default(TimeSpan)
            );
            // The clients are built from the combined BasePath, not from the base path in the
            // argument.
            Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(Configuration.BasePath);
            AsynchronousClient =  new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }
    }
}
