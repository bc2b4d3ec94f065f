using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using MelteBex.Components.Codebeamer.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class TrackerItemApi : ITrackerItemApi
    {
        /// <summary>
        /// Bulk update the given fields of the given tracker items. Maximum 100 items can be updated within a single call. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="updateTrackerItemFieldWithItemId">The list of tracker items with field values to bulk update</param>
        /// <param name="atomic">If set to &#x60;true&#x60; then any failure will cause the entire transaction to be rolled back and no data will be changed. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (BulkOperationResponse)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<BulkOperationResponse>> BulkUpdateTrackerItemFieldsWithHttpInfoAsync(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'updateTrackerItemFieldWithItemId' is set
            if (updateTrackerItemFieldWithItemId == null)
                throw new ApiException(400, "Missing required parameter 'updateTrackerItemFieldWithItemId' when calling TrackerItemApi->BulkUpdateTrackerItemFields");

            // A new RequestOptions is created for every call, so headers, parameters and body from
            // one request are never carried into another; every later step mutates this one object
            // before it reaches the HTTP client.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // The body goes out as JSON and only a JSON reply is accepted; the two helpers below
            // pick the actual header values from these candidate lists.
            String[] _contentTypes = new String[] {
                    "application/json"
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            // Content-Type is added only when the helper returns a non-null value, and Accept
            // follows the same rule just after it.
            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // atomic is nullable, and when it is left null the query parameter is omitted entirely
            // instead of being sent with an empty value.
            if (atomic != null)
            {
                // The single value is wrapped in a name-keyed multimap by ParameterToMultiMap so
                // it can be merged into QueryParameters alongside any others.
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "atomic", atomic));
            }

            // The list object itself becomes the request body; an empty list passes the null check
            // above and is sent as is.
            requestOptions.Data = updateTrackerItemFieldWithItemId;
    
            // Operation names the endpoint as Class.Method and OperationIndex carries the caller's
            // index; both travel with the request for use by the client layer.
            requestOptions.Operation = "TrackerItemApi.BulkUpdateTrackerItemFields";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                // Because && binds tighter than ||, a non-empty Username always adds Basic
                // credentials, while a Password alone adds them only if no Authorization entry
                // exists yet. Username and Password are joined with a colon before Base64
                // encoding, so Username u with an empty Password encodes the text u:.
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (X-AUTH-TOKEN) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The key is looked up under the Authorization name with any configured prefix,
                // and this branch adds it whenever the result is non-empty, without the
                // ContainsKey test used by the bearer branch.
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }

            // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is used only when neither earlier scheme produced an
                // Authorization entry, so basic or API-key credentials take precedence over
                // AccessToken.
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
        
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PutAsync<BulkOperationResponse>("/v3/items/fields", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // When ExceptionFactory is set, it inspects the operation name and the response. A
            // null result counts as success and the response is returned; otherwise the exception
            // is thrown here instead of a value being returned.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("BulkUpdateTrackerItemFields", localVarResponse);
                if (exception != null) throw exception;
            }

            // The full ApiResponse is returned, so callers see the status code and headers as well
            // as the parsed BulkOperationResponse.
            return localVarResponse;
        }

        /// <summary>
        /// Locks the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>LockInfo</returns>
        public LockInfo CheckTrackerItemLock(int itemId, int operationIndex = 0)
        {
            // Performs the request through CheckTrackerItemLockWithHttpInfo and keeps only the
            // deserialized LockInfo, leaving status code and headers behind; any exception from
            // the inner call propagates unchanged.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<LockInfo> localVarResponse = CheckTrackerItemLockWithHttpInfo(itemId);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Locks the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of LockInfo</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse< LockInfo > CheckTrackerItemLockWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // The log text is built as name:value pairs, each followed by a comma and a space; for
            // itemId 42 it becomes "itemId:42, " and the trim below cuts the last two characters,
            // leaving itemId:42.
            string loggingRequestString = "";
            loggingRequestString += "itemId:" + itemId + ", "; 
            // The length guard keeps Substring from throwing on a string shorter than the
            // two-character separator; here at least one pair is always present.
            if (loggingRequestString.Length >= 2) loggingRequestString = loggingRequestString.Substring(0, loggingRequestString.Length - 2);
            // Logged before the request is sent, so the call shows up in the debug log even when
            // the HTTP call or the exception factory throws.
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.CheckTrackerItemLock({loggingRequestString});");

            // This GET sends no body, which is why Data is never assigned in this method.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // With no body there is no content type to offer; a Content-Type header appears only
            // if SelectHeaderContentType returns non-null for the empty list.
            String[] _contentTypes = new String[] {
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // The key must match the {itemId} placeholder in the path template passed to
            // Client.Get; ParameterToString converts the integer to its text form.
            requestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId)); // path parameter

            
            // The same label is used by the asynchronous variant, so both report as one operation.
            requestOptions.Operation = "TrackerItemApi.CheckTrackerItemLock";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                // Same basic-auth rule as in the bulk update: a non-empty Username alone is enough
                // for this header to be added.
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (X-AUTH-TOKEN) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }

            // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // Reached only when no basic or API-key header was added above.
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = this.Client.Get<LockInfo>("/v3/items/{itemId}/lock", requestOptions, this.Configuration);
            // The status code and a JSON serialization of Content are captured before the factory
            // check; they feed only the debug record built below.
            var localVarFactoryStatusCode = localVarResponse.StatusCode;
            // Content is serialized again with Newtonsoft.Json so that the log holds one JSON
            // string, whatever type Content has.
            var localVarFactoryResult = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);
            if (ExceptionFactory != null)
            {
                // The factory is consulted first, but its exception is thrown only after the
                // result is logged, so a failed call still leaves a response trace.
                Exception exception = ExceptionFactory("CheckTrackerItemLock", localVarResponse);
                // An ApiResponse<string> mirrors the real response, with the serialized content in
                // place of the typed data and the same status, headers and raw content, giving a
                // record that serializes cleanly for the log.
                var localVarApiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarFactoryStatusCode, localVarResponse.Headers, localVarFactoryResult, localVarResponse.RawContent);

                // Formatting.None keeps the whole record on one log line.
                string loggingResponseMessageString = Newtonsoft.Json.JsonConvert.SerializeObject(localVarApiResult, Newtonsoft.Json.Formatting.None); 
                _apiLogger.Debug($"[OpenAPI] ApiResult: {loggingResponseMessageString}");

                // When ExceptionFactory is null, neither this log entry nor this throw happens,
                // and the method returns whatever the client produced.
                if (exception != null) throw exception;
            }

            // The typed response is returned; the string copy built for logging goes no further.
            return localVarResponse;
        }

        /// <summary>
        /// Locks the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of LockInfo</returns>
        public async System.Threading.Tasks.Task<LockInfo> CheckTrackerItemLockAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Forwards operationIndex and cancellationToken to the HTTP variant;
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<LockInfo> localVarResponse = await CheckTrackerItemLockWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Locks the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (LockInfo)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<LockInfo>> CheckTrackerItemLockWithHttpInfoAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {

            // Unlike the synchronous variant, this path logs neither the request nor the response.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // Fills {itemId} in the same GET path template used by the synchronous variant.
            requestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId)); // path parameter

            
            requestOptions.Operation = "TrackerItemApi.CheckTrackerItemLock";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (X-AUTH-TOKEN) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Added regardless of an existing Authorization entry, as in the other methods.
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }

            // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<LockInfo>("/v3/items/{itemId}/lock", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // The cancellation token is passed only to GetAsync, so once the response has arrived
            // the factory check runs regardless of cancellation.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheckTrackerItemLock", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Creates the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId"></param>
        /// <param name="trackerItem"></param>
        /// <param name="parentItemId"> (optional)</param>
        /// <param name="referenceItemId"> (optional)</param>
        /// <param name="position"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        public TrackerItem CreateTrackerItem(int trackerId, TrackerItem trackerItem, int? parentItemId = default(int?), int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0)
        {
            // Returns only the created TrackerItem parsed from the response body.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem> localVarResponse = CreateTrackerItemWithHttpInfo(trackerId, trackerItem, parentItemId, referenceItemId, position);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Creates the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId"></param>
        /// <param name="trackerItem"></param>
        /// <param name="parentItemId"> (optional)</param>
        /// <param name="referenceItemId"> (optional)</param>
        /// <param name="position"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse< TrackerItem > CreateTrackerItemWithHttpInfo(int trackerId, TrackerItem trackerItem, int? parentItemId = default(int?), int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0)
        {
            // Logging starts before validation: trackerId and trackerItem are appended first, and
            // if trackerItem is null the check below throws before anything is written to the log.
            string loggingRequestString = "";
            loggingRequestString += "trackerId:" + trackerId + ", ";
            // The conditional avoids calling ToString on null, so a missing item reaches the
            // ApiException with status 400 instead of failing here.
            loggingRequestString += "trackerItem:" + (trackerItem == null ? null : trackerItem.ToString()) + ", "; 
            // verify the required parameter 'trackerItem' is set
            if (trackerItem == null)
                throw new ApiException(400, "Missing required parameter 'trackerItem' when calling TrackerItemApi->CreateTrackerItem");
            // Null optional values concatenate as empty text. For trackerId 7 with no options, the
            // logged arguments read trackerId:7, the item's text, then parentItemId:,
            // referenceItemId: and position: with nothing after the colons.
            loggingRequestString += "parentItemId:" + parentItemId + ", "; 
            loggingRequestString += "referenceItemId:" + referenceItemId + ", "; 
            loggingRequestString += "position:" + position + ", "; 
            if (loggingRequestString.Length >= 2) loggingRequestString = loggingRequestString.Substring(0, loggingRequestString.Length - 2);
            // The debug line shows the call as it would be written, with the trimmed argument list
            // inside parentheses.
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.CreateTrackerItem({loggingRequestString});");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // The new item travels as a JSON body, so both candidate lists hold only
            // application/json.
            String[] _contentTypes = new String[] {
                    "application/json"
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // trackerId fills {trackerId} in the POST path. The optional arguments below become
            // query parameters only when non-null, so omitted ones are left out of the URL instead
            // of being sent empty.
            requestOptions.PathParameters.Add("trackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(trackerId)); // path parameter
            if (parentItemId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "parentItemId", parentItemId));
            }
            if (referenceItemId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "referenceItemId", referenceItemId));
            }
            // An empty position string is not null, so it is still sent as a query parameter with
            // an empty value.
            if (position != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "position", position));
            }

            // The TrackerItem object is assigned as the body of the POST.
            requestOptions.Data = trackerItem;
    
            requestOptions.Operation = "TrackerItemApi.CreateTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                // A non-empty Username triggers this header even if another Authorization entry
                // were already present, because of the operator precedence in the condition.
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (X-AUTH-TOKEN) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }

            // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = this.Client.Post<TrackerItem>("/v3/trackers/{trackerId}/items", requestOptions, this.Configuration);
            // As in the other synchronous calls, the captured status and JSON content serve only
            // the ApiResult log entry.
            var localVarFactoryStatusCode = localVarResponse.StatusCode;
            var localVarFactoryResult = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);
            if (ExceptionFactory != null)
            {
                // The factory receives the bare operation name, without the class prefix carried
                // by requestOptions.Operation.
                Exception exception = ExceptionFactory("CreateTrackerItem", localVarResponse);
                var localVarApiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarFactoryStatusCode, localVarResponse.Headers, localVarFactoryResult, localVarResponse.RawContent);

                string loggingResponseMessageString = Newtonsoft.Json.JsonConvert.SerializeObject(localVarApiResult, Newtonsoft.Json.Formatting.None); 
                // The response record is logged only when a factory is configured, right before
                // any exception it produced is thrown.
                _apiLogger.Debug($"[OpenAPI] ApiResult: {loggingResponseMessageString}");

                if (exception != null) throw exception;
            }

            // Returns the ApiResponse carrying the server's representation of the created item.
            return localVarResponse;
        }

        /// <summary>
        /// Creates the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId"></param>
        /// <param name="trackerItem"></param>
        /// <param name="parentItemId"> (optional)</param>
        /// <param name="referenceItemId"> (optional)</param>
        /// <param name="position"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<TrackerItem> CreateTrackerItemAsync(int trackerId, TrackerItem trackerItem, int? parentItemId = default(int?), int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Every argument, including operationIndex and the cancellation token, is passed
            // through unchanged.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem> localVarResponse = await CreateTrackerItemWithHttpInfoAsync(trackerId, trackerItem, parentItemId, referenceItemId, position, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Creates the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId"></param>
        /// <param name="trackerItem"></param>
        /// <param name="parentItemId"> (optional)</param>
        /// <param name="referenceItemId"> (optional)</param>
        /// <param name="position"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> CreateTrackerItemWithHttpInfoAsync(int trackerId, TrackerItem trackerItem, int? parentItemId = default(int?), int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'trackerItem' is set
            if (trackerItem == null)
                throw new ApiException(400, "Missing required parameter 'trackerItem' when calling TrackerItemApi->CreateTrackerItem");

            // The null check above runs before any request setup, so a missing item fails without
            // a network call.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                    "application/json"
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            requestOptions.PathParameters.Add("trackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(trackerId)); // path parameter
            // Query parameters are added in the order parentItemId, referenceItemId, position,
            // each only when supplied.
            if (parentItemId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "parentItemId", parentItemId));
            }
            if (referenceItemId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "referenceItemId", referenceItemId));
            }
            if (position != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "position", position));
            }

            requestOptions.Data = trackerItem;
    
            requestOptions.Operation = "TrackerItemApi.CreateTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (X-AUTH-TOKEN) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }

            // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
        
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<TrackerItem>("/v3/trackers/{trackerId}/items", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // The asynchronous path applies the same factory rule but writes no ApiResult log
            // entry.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CreateTrackerItem", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Deletes the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        public TrackerItem DeleteTrackerItem(int itemId, int operationIndex = 0)
        {
            // Returns the TrackerItem parsed from the DELETE response body.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem> localVarResponse = DeleteTrackerItemWithHttpInfo(itemId);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Deletes the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse< TrackerItem > DeleteTrackerItemWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // Same name:value log format as the lock check; for itemId 9 the logged call reads
            // TrackerItemApi.DeleteTrackerItem(itemId:9);.
            string loggingRequestString = "";
            loggingRequestString += "itemId:" + itemId + ", "; 
            if (loggingRequestString.Length >= 2) loggingRequestString = loggingRequestString.Substring(0, loggingRequestString.Length - 2);
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.DeleteTrackerItem({loggingRequestString});");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // A DELETE sends no body, so no content type is offered.
            String[] _contentTypes = new String[] {
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // The path is /v3/items/{itemId} without the /lock suffix used by the lock check; the
            // HTTP verb selects deletion.
            requestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId)); // path parameter

            
            requestOptions.Operation = "TrackerItemApi.DeleteTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (X-AUTH-TOKEN) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }

            // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = this.Client.Delete<TrackerItem>("/v3/items/{itemId}", requestOptions, this.Configuration);
            var localVarFactoryStatusCode = localVarResponse.StatusCode;
            var localVarFactoryResult = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);
            if (ExceptionFactory != null)
            {
                // The exception is created here, but it is thrown only after the response has been
                // written to the debug log.
                Exception exception = ExceptionFactory("DeleteTrackerItem", localVarResponse);
                var localVarApiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarFactoryStatusCode, localVarResponse.Headers, localVarFactoryResult, localVarResponse.RawContent);

                string loggingResponseMessageString = Newtonsoft.Json.JsonConvert.SerializeObject(localVarApiResult, Newtonsoft.Json.Formatting.None); 
                _apiLogger.Debug($"[OpenAPI] ApiResult: {loggingResponseMessageString}");

                if (exception != null) throw exception;
            }

            // Callers get the full response, including status and headers, when no exception was
            // produced.
            return localVarResponse;
        }

        /// <summary>
        /// Deletes the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<TrackerItem> DeleteTrackerItemAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Awaits the HTTP variant with all arguments forwarded and keeps only the deleted
            // item's data.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem> localVarResponse = await DeleteTrackerItemWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Deletes the given tracker item. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> DeleteTrackerItemWithHttpInfoAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {

            // No request or response logging happens on this asynchronous path.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                };
            String[] _accepts = new String[] {
                    "application/json"
                };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // Fills {itemId} in the same DELETE path as the synchronous variant.
            requestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId)); // path parameter

            
            requestOptions.Operation = "TrackerItemApi.DeleteTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (X-AUTH-TOKEN) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }

            // oauth required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.DeleteAsync<TrackerItem>("/v3/items/{itemId}", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // The cancellation token is passed only to DeleteAsync, so once the response has
            // arrived the factory check runs regardless of cancellation.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("DeleteTrackerItem", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Retrieves those tracker items that are referencing the given tracker directly. You may use this method to get all items referencing a release or a baseline. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId"></param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageSize"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItemReferenceSearchResult</returns>
        public TrackerItemReferenceSearchResult FindTrackerChildren(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // Passes trackerId and the optional page and pageSize on to
            // FindTrackerChildrenWithHttpInfo, and returns only the
            // TrackerItemReferenceSearchResult from its response.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult> localVarResponse = FindTrackerChildrenWithHttpInfo(trackerId, page, pageSize);
            return localVarResponse.Data;
        }
    }
}
