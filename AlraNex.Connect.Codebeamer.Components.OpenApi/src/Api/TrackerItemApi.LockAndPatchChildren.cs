using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class TrackerItemApi : ITrackerItemApi, ITrackerItemApiSync, MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor, ITrackerItemApiAsync
    {
        /// <summary>
        /// Lock an existing TrackerItem. Locked TrackerItems are not visible by other users, until they are unlocked.             Requires codeBeamer version 24.21-SP3 or newer.             It is possible to move and lock an item at the same time, while also placing it before or after another             referenced element in a sibling list.             It is an error to set both before and after at the same time.             Moving an item before or after another requires codeBeamer version 25.01-SP1 or newer and Connector version 3.6.1 or newer.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of an existing Item.</param>
        /// <param name="lockRequest">A LockRequest object with lock state.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns></returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> LockTrackerItemWithHttpInfo(int itemId, LockRequest lockRequest, int operationIndex = 0)
        {
            string traceString = "";
            traceString += "itemId:" + itemId + ", ";
            // verify the required parameter 'lockRequest' is set
            
            traceString += "lockRequest:" + lockRequest?.ToString() + ", ";
            // The trace text is built before this check, so lockRequest?.ToString() must stay
            // null-conditional. A null request is rejected here with a 400 ApiException, and no
            // HTTP call is made.
            if (lockRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'lockRequest' when calling TrackerItemApi->LockTrackerItem");
            // Drops the trailing ", " left by the last appended parameter, so "itemId:5,
            // lockRequest:X, " is logged as "itemId:5, lockRequest:X". The length check keeps
            // Substring from getting a negative length.
            if (traceString.Length >= 2)
                traceString = traceString.Substring(0, traceString.Length - 2);

            // Logs only at Debug level, and only after validation passes, so calls rejected for a
            // missing argument never appear in the trace.
            _apiLogger.Debug("[OpenAPI] TrackerItemApi.LockTrackerItem(" + traceString + ");");

            // Each call builds a fresh options object. Headers, path values and the body are never
            // shared between calls.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            string[] _accepts = new string[] {
                "application/json"
            };


            // to determine the Content-Type header

            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);

            // A null result means no Content-Type header is sent, and the body is posted without
            // one.
            if (localVarHttpContentType != null)

                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);


            // to determine the Accept header

            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);

            if (localVarHttpHeaderAccept != null)

                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);


            // Fills the {itemId} placeholder in "/v3/items/{itemId}/lock". The key must match the
            // placeholder name exactly, or the literal braces stay in the path.
            localVarRequestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId, null));
            // The request object itself becomes the PUT body. Whatever lock state and before/after
            // placement it carries is sent unchanged.
            localVarRequestOptions.Data = lockRequest;

            // authentication (OpenAPI_Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (OpenAPI_Key) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // This adds "Authorization" without first checking whether the key already exists.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth_Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // The operation name and index travel with the request options, so anything in the
            // client pipeline that reads them sees "TrackerItemApi.LockTrackerItem".
            localVarRequestOptions.Operation = "TrackerItemApi.LockTrackerItem";
            localVarRequestOptions.OperationIndex = operationIndex;


            // make the HTTP request
            var localVarResponse = this.Client.Put<Object>("/v3/items/{itemId}/lock", localVarRequestOptions, this.Configuration);

            var statusCode = localVarResponse.StatusCode;
            // The response content is serialized to a JSON string only so it can be wrapped and
            // logged below. The typed response is returned unchanged.
            var content = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

            // With no ExceptionFactory set, error status codes are not turned into exceptions, and
            // the caller gets the raw response and must check StatusCode. The result is also
            // logged only on this path.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("LockTrackerItem", localVarResponse);
                // The wrapper has a string payload so the debug log holds the serialized content
                // text rather than the typed data.
                var apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(statusCode, localVarResponse.Headers, content, localVarResponse.RawContent);

                _apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None));
                // The result is logged before throwing, so failed calls still leave their response
                // in the debug log.
                if (exception != null) throw exception;
            }

            // The payload type is Object, and callers of the async void wrapper discard it.
            return localVarResponse;
        }

        /// <summary>
        /// Lock an existing TrackerItem. Locked TrackerItems are not visible by other users, until they are unlocked.             Requires codeBeamer version 24.21-SP3 or newer.             It is possible to move and lock an item at the same time, while also placing it before or after another             referenced element in a sibling list.             It is an error to set both before and after at the same time.             Moving an item before or after another requires codeBeamer version 25.01-SP1 or newer and Connector version 3.6.1 or newer.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of an existing Item.</param>
        /// <param name="lockRequest">A LockRequest object with lock state.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task LockTrackerItemAsync(int itemId, LockRequest lockRequest, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) avoids resuming on the caller's synchronization context, so
            // blocking on this task from a UI thread does not deadlock on the continuation.
            await LockTrackerItemWithHttpInfoAsync(itemId, lockRequest, operationIndex, cancellationToken).ConfigureAwait(false);

        }

        /// <summary>
        /// Lock an existing TrackerItem. Locked TrackerItems are not visible by other users, until they are unlocked.             Requires codeBeamer version 24.21-SP3 or newer.             It is possible to move and lock an item at the same time, while also placing it before or after another             referenced element in a sibling list.             It is an error to set both before and after at the same time.             Moving an item before or after another requires codeBeamer version 25.01-SP1 or newer and Connector version 3.6.1 or newer.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of an existing Item.</param>
        /// <param name="lockRequest">A LockRequest object with lock state.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> LockTrackerItemWithHttpInfoAsync(int itemId, LockRequest lockRequest, int operationIndex = 0, CancellationToken cancellationToken = default)
        {

            // verify the required parameter 'lockRequest' is set
            if (lockRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'lockRequest' when calling TrackerItemApi->LockTrackerItem");


            // The async variant builds the same request as the synchronous one but writes no trace
            // or ApiResult debug lines.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            string[] _accepts = new string[] {
                "application/json"
            };


            // to determine the Content-Type header

            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);

            if (localVarHttpContentType != null)

                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);


            // to determine the Accept header

            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);

            if (localVarHttpHeaderAccept != null)

                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);


            localVarRequestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId, null));
            // The request object is the PUT body, as in the synchronous variant.
            localVarRequestOptions.Data = lockRequest;

            // authentication (OpenAPI_Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (OpenAPI_Key) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth_Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            localVarRequestOptions.Operation = "TrackerItemApi.LockTrackerItem";
            localVarRequestOptions.OperationIndex = operationIndex;


            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PutAsync<Object>("/v3/items/{itemId}/lock", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);


            // Without an ExceptionFactory, an error response is returned as is instead of thrown.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("LockTrackerItem", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Orphan items may not be added to the tracker using this call.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Identifier of a Tracker to reorder children in</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="mode">Optional mode specifying how to move tracker items from one tracker to another. Note that the values refer to the tracker id (repository tracker) and not to the item id in the tracker group. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItemChildReference</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference PatchChildrenOfTracker(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = null, int operationIndex = 0)
        {
            // The returned object is the deserialized response body only. Status and headers are
            // available from the WithHttpInfo variant.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> localVarResponse = PatchChildrenOfTrackerWithHttpInfo(trackerId, trackerItemChildReference, mode);
            // Data is whatever the client deserialized from the response.
            return localVarResponse.Data;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Orphan items may not be added to the tracker using this call.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Identifier of a Tracker to reorder children in</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="mode">Optional mode specifying how to move tracker items from one tracker to another. Note that the values refer to the tracker id (repository tracker) and not to the item id in the tracker group. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItemChildReference</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> PatchChildrenOfTrackerWithHttpInfo(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = null, int operationIndex = 0)
        {
            string traceString = "";
            // The parameters are appended in declaration order, so the trace reads "trackerId:…,
            // trackerItemChildReference:…, mode:…".
            traceString += "trackerId:" + trackerId + ", ";
            // verify the required parameter 'trackerItemChildReference' is set
            
            traceString += "trackerItemChildReference:" + trackerItemChildReference?.ToString() + ", ";
            // Only the body is mandatory. Mode may be null and is still traced, as "mode:" with
            // nothing after it.
            if (trackerItemChildReference == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemChildReference' when calling TrackerItemApi->PatchChildrenOfTracker");
            
            traceString += "mode:" + mode + ", ";
            // Strips the final ", " separator, for example "trackerId:7,
            // trackerItemChildReference:R, mode:" becomes "trackerId:7,
            // trackerItemChildReference:R, mode".
            if (traceString.Length >= 2)
                traceString = traceString.Substring(0, traceString.Length - 2);

            _apiLogger.Debug("[OpenAPI] TrackerItemApi.PatchChildrenOfTracker(" + traceString + ");");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            string[] _accepts = new string[] {
                "application/json"
            };


            // to determine the Content-Type header

            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);

            if (localVarHttpContentType != null)

                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);


            // to determine the Accept header

            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);

            if (localVarHttpHeaderAccept != null)

                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);


            // Fills {trackerId} in "/v3/trackers/{trackerId}/children".
            localVarRequestOptions.PathParameters.Add("trackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(trackerId, null));
            // The mode query parameter is sent only when mode is non-null. An empty string is
            // still sent as an empty value.
            if (mode != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "mode", mode));
            // The child reference list is the PATCH body. Its order is the order the server
            // applies.
            localVarRequestOptions.Data = trackerItemChildReference;

            // authentication (OpenAPI_Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (OpenAPI_Key) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth_Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // Identifies the call to the client pipeline and to any ExceptionFactory by this name.
            localVarRequestOptions.Operation = "TrackerItemApi.PatchChildrenOfTracker";
            localVarRequestOptions.OperationIndex = operationIndex;


            // make the HTTP request
            var localVarResponse = this.Client.Patch<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference>("/v3/trackers/{trackerId}/children", localVarRequestOptions, this.Configuration);

            var statusCode = localVarResponse.StatusCode;
            // The content is serialized for the log wrapper only, and the typed
            // TrackerItemChildReference response is what gets returned.
            var content = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

            // Exceptions and result logging both happen only when an ExceptionFactory is set.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("PatchChildrenOfTracker", localVarResponse);
                var apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(statusCode, localVarResponse.Headers, content, localVarResponse.RawContent);

                _apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None));
                // The factory's exception is thrown after the ApiResult line is logged.
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Orphan items may not be added to the tracker using this call.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Identifier of a Tracker to reorder children in</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="mode">Optional mode specifying how to move tracker items from one tracker to another. Note that the values refer to the tracker id (repository tracker) and not to the item id in the tracker group. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemChildReference</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> PatchChildrenOfTrackerAsync(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = null, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Passes operationIndex and the cancellation token through to the HTTP-info variant.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> localVarResponse = await PatchChildrenOfTrackerWithHttpInfoAsync(trackerId, trackerItemChildReference, mode, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Orphan items may not be added to the tracker using this call.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Identifier of a Tracker to reorder children in</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="mode">Optional mode specifying how to move tracker items from one tracker to another. Note that the values refer to the tracker id (repository tracker) and not to the item id in the tracker group. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemChildReference)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference>> PatchChildrenOfTrackerWithHttpInfoAsync(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = null, int operationIndex = 0, CancellationToken cancellationToken = default)
        {

            // verify the required parameter 'trackerItemChildReference' is set
            if (trackerItemChildReference == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemChildReference' when calling TrackerItemApi->PatchChildrenOfTracker");


            // No trace or result logging happens on the async path.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            string[] _accepts = new string[] {
                "application/json"
            };


            // to determine the Content-Type header

            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);

            if (localVarHttpContentType != null)

                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);


            // to determine the Accept header

            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);

            if (localVarHttpHeaderAccept != null)

                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);


            localVarRequestOptions.PathParameters.Add("trackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(trackerId, null));
            // As in the synchronous variant, mode is added to the query only when it is not null.
            if (mode != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "mode", mode));
            // The child reference list is the PATCH body.
            localVarRequestOptions.Data = trackerItemChildReference;

            // authentication (OpenAPI_Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (OpenAPI_Key) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth_Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            localVarRequestOptions.Operation = "TrackerItemApi.PatchChildrenOfTracker";
            localVarRequestOptions.OperationIndex = operationIndex;


            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PatchAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference>("/v3/trackers/{trackerId}/children", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);


            // Without a factory, non-success responses come back as ordinary results.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("PatchChildrenOfTracker", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker group, or take tracker items from outside the group and assign them to the group. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Identifier of a Tracker group item to reorder children in.</param>
        /// <param name="mode">Mode specifying how to move tracker items from one item to another. Note that the values refer to the id of the item and not to the tracker id. The &#x60;repositoryTracker&#x60; parameter refers here to the tracker of the item. Only quoted values are supported for child lists.</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItemChildReference</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference PatchChildrenOfTrackerItem(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0)
        {
            // Returns only the deserialized body of the item-children PATCH.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> localVarResponse = PatchChildrenOfTrackerItemWithHttpInfo(itemId, mode, trackerItemChildReference);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker group, or take tracker items from outside the group and assign them to the group. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Identifier of a Tracker group item to reorder children in.</param>
        /// <param name="mode">Mode specifying how to move tracker items from one item to another. Note that the values refer to the id of the item and not to the tracker id. The &#x60;repositoryTracker&#x60; parameter refers here to the tracker of the item. Only quoted values are supported for child lists.</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItemChildReference</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> PatchChildrenOfTrackerItemWithHttpInfo(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0)
        {
            string traceString = "";
            // Here mode is traced before its null check, so a null mode appears as "mode:" in the
            // string even though the call is then rejected.
            traceString += "itemId:" + itemId + ", ";
            // verify the required parameter 'mode' is set
            
            traceString += "mode:" + mode + ", ";
            // Unlike the tracker variant, mode is required here. A null mode throws a 400
            // ApiException before the body is checked or any request is sent.
            if (mode == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'mode' when calling TrackerItemApi->PatchChildrenOfTrackerItem");
            // verify the required parameter 'trackerItemChildReference' is set
            
            traceString += "trackerItemChildReference:" + trackerItemChildReference?.ToString() + ", ";
            // The body is checked second, so when both arguments are null the reported error names
            // 'mode'.
            if (trackerItemChildReference == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemChildReference' when calling TrackerItemApi->PatchChildrenOfTrackerItem");
            // Removes the trailing ", " left after the last parameter.
            if (traceString.Length >= 2)
                traceString = traceString.Substring(0, traceString.Length - 2);

            _apiLogger.Debug("[OpenAPI] TrackerItemApi.PatchChildrenOfTrackerItem(" + traceString + ");");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            string[] _accepts = new string[] {
                "application/json"
            };


            // to determine the Content-Type header

            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);

            if (localVarHttpContentType != null)

                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);


            // to determine the Accept header

            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);

            if (localVarHttpHeaderAccept != null)

                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);


            // Fills {itemId} in "/v3/items/{itemId}/children". This is the group item's id, not a
            // tracker id.
            localVarRequestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId, null));
            // The mode query parameter is always sent on this path, because null was rejected
            // above.
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "mode", mode));
            // The child reference list becomes the PATCH body.
            localVarRequestOptions.Data = trackerItemChildReference;

            // authentication (OpenAPI_Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (OpenAPI_Key) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth_Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // The operation name distinguishes this item-level call from the tracker-level
            // PatchChildrenOfTracker.
            localVarRequestOptions.Operation = "TrackerItemApi.PatchChildrenOfTrackerItem";
            localVarRequestOptions.OperationIndex = operationIndex;


            // make the HTTP request
            var localVarResponse = this.Client.Patch<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference>("/v3/items/{itemId}/children", localVarRequestOptions, this.Configuration);

            var statusCode = localVarResponse.StatusCode;
            // The content is serialized only to build the logged ApiResult.
            var content = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

            // Exceptions and result logging happen only when an ExceptionFactory is configured.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("PatchChildrenOfTrackerItem", localVarResponse);
                var apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(statusCode, localVarResponse.Headers, content, localVarResponse.RawContent);

                _apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None));
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker group, or take tracker items from outside the group and assign them to the group. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Identifier of a Tracker group item to reorder children in.</param>
        /// <param name="mode">Mode specifying how to move tracker items from one item to another. Note that the values refer to the id of the item and not to the tracker id. The &#x60;repositoryTracker&#x60; parameter refers here to the tracker of the item. Only quoted values are supported for child lists.</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemChildReference</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> PatchChildrenOfTrackerItemAsync(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Passes all arguments, including operationIndex and the cancellation token, through
            // to the HTTP-info variant.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference> localVarResponse = await PatchChildrenOfTrackerItemWithHttpInfoAsync(itemId, mode, trackerItemChildReference, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Reorders or moves child tracker items already present on the tracker group, or take tracker items from outside the group and assign them to the group. The order of tracker items as described in the request body will be used to reorder the items.             The items in the database will be reordered to match the order in the request.             Gaps in the ordering are preserved.             The number of items to reorder is limited to 100.             Items already present in the tracker, but are not on the list of children given in the request will be put at the end of the list (in their original relative order).             Moving tracker items from one tracker of a tracker group to another tracker in the group is now supported. For more information see the mode parameter below.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Identifier of a Tracker group item to reorder children in.</param>
        /// <param name="mode">Mode specifying how to move tracker items from one item to another. Note that the values refer to the id of the item and not to the tracker id. The &#x60;repositoryTracker&#x60; parameter refers here to the tracker of the item. Only quoted values are supported for child lists.</param>
        /// <param name="trackerItemChildReference">Updated list of Items in the reordered tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemChildReference)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference>> PatchChildrenOfTrackerItemWithHttpInfoAsync(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0, CancellationToken cancellationToken = default)
        {

            // verify the required parameter 'mode' is set
            if (mode == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'mode' when calling TrackerItemApi->PatchChildrenOfTrackerItem");
            // verify the required parameter 'trackerItemChildReference' is set
            if (trackerItemChildReference == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemChildReference' when calling TrackerItemApi->PatchChildrenOfTrackerItem");


            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            string[] _accepts = new string[] {
                "application/json"
            };


            // to determine the Content-Type header

            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);

            if (localVarHttpContentType != null)

                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);


            // to determine the Accept header

            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);

            if (localVarHttpHeaderAccept != null)

                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);


            localVarRequestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId, null));
            // Mode is always added to the query, because it cannot be null at this point.
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "mode", mode));
            // The child reference list is the PATCH body.
            localVarRequestOptions.Data = trackerItemChildReference;

            // authentication (OpenAPI_Basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (OpenAPI_Key) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth_Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            localVarRequestOptions.Operation = "TrackerItemApi.PatchChildrenOfTrackerItem";
            localVarRequestOptions.OperationIndex = operationIndex;


            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PatchAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemChildReference>("/v3/items/{itemId}/children", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);


            // With no factory, error responses are returned rather than thrown.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("PatchChildrenOfTrackerItem", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Replaces the children of an existing tracker. All existing children of the given tracker will be removed from the tracker first, then the items given in the parameter list are added as they are, including their order of appearance.             The endpoint returns a paginated proxy to fetch all children of this tracker. Every new children are present on the requested tracker,             only if the result has a total count exactly of the given data length.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Identifier of a Tracker to re-child</param>
        /// <param name="updateTrackerItemChildrenRequest">Request to add to existing link set.</param>
        /// <param name="resultPageSize">The max size of the response's page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItemReferenceSearchResult</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemReferenceSearchResult ReplaceChildrenOfTracker(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default(int?), int operationIndex = 0)
        {
            // Forwards the page size, which may be null and is then optional, and returns only the
            // paginated search result body.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemReferenceSearchResult> localVarResponse = ReplaceChildrenOfTrackerWithHttpInfo(trackerId, updateTrackerItemChildrenRequest, resultPageSize);
            return localVarResponse.Data;
        }
    }
}
