/*
 * Sends tracker-item requests to a REST service: it replaces the direct children of a tracker or
 * of an item with a PUT, releases an item's lock with a DELETE, and wraps a custom-field update.
 * Each operation has a plain call that returns only the payload, plus WithHttpInfo variants, sync
 * and async. Those variants build a fresh RequestOptions with content negotiation headers, path
 * and query parameters, body, operation name and index, and an Authorization header, then hand it
 * to Client or AsynchronousClient. Every response passes through the shared ExceptionFactory,
 * which may turn it into a thrown exception. Only the synchronous WithHttpInfo variants write
 * debug logs of their arguments and results.
 */
#pragma warning disable CS0612, CS0618


#nullable enable


namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
    using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
    using NLog;
    using System;
    using System.Net;

    /// <summary>
    /// Methods for TrackerItemApi
    /// </summary>
    public partial class TrackerItemApi : ITrackerItemApi
    {
#pragma warning disable 168

        /// <summary>
        /// Sets the direct child tracker items of a tracker.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;The REST user must have &lt;b&gt;Item locking privileges&lt;/b&gt; in the target tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Success</returns>
        public ApiResponse<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerWithHttpInfo(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0)
        {
            // Builds a comma-separated list of "name:value" pairs from the arguments, used only
            // for the debug log line below and never sent with the request.
            string _method = "";
            _method += "trackerId:" + trackerId + ", ";
            // String concatenation turns a null request into an empty value, so this runs without
            // error even before the null check below. A non-null model contributes whatever its
            // ToString returns.
            _method += "updateTrackerItemChildrenRequest:" + updateTrackerItemChildrenRequest + ", ";

            // verify the required parameter 'updateTrackerItemChildrenRequest' is set
            if (updateTrackerItemChildrenRequest == null)
                throw new ApiException(400, "Missing required parameter 'updateTrackerItemChildrenRequest' when calling TrackerItemApi->ReplaceChildrenOfTracker");
            // This append sits after the null check, so it is reached only when a request body is
            // present. A null page size leaves nothing after "resultPageSize:".
            _method += "resultPageSize:" + resultPageSize + ", ";
            // Strips the trailing ", " left by the last append. For example, "trackerId:7,
            // updateTrackerItemChildrenRequest:X, resultPageSize:25, " loses its last two
            // characters and ends in "resultPageSize:25". The guard keeps Substring from getting a
            // negative length.
            if (_method.Length >= 2)
            {
                _method = _method.Substring(0, _method.Length - 2);
            }

            // The call is logged before the request is built, so it is recorded even if sending
            // fails later.
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.ReplaceChildrenOfTracker({_method});");

            // Holds everything the client needs for this one call; a new instance per call keeps
            // headers and parameters from carrying over between operations.
            var requestOptions = new RequestOptions();

            // Candidate media types for the request body; the Content-Type selection below reads
            // this array, and the Accept selection reads the next one.
            string[] _contentTypes = new string[] {
                "application/json"
            };

            // to determine the Content-Type header
            string[] _contentTypes1 = new string[] {
                "application/json"
            };
            // If the selector returns null, no Content-Type header is added at all.
            string _contentType = ClientUtils.SelectHeaderContentType(_contentTypes);
            if (_contentType != null)
                requestOptions.HeaderParameters.Add("Content-Type", _contentType);

            // to determine the Accept header
            string requestAcceptHeader = ClientUtils.SelectHeaderAccept(_contentTypes1);
            // The Accept header is added only when a value was selected from the response media
            // types.
            if (requestAcceptHeader != null)
                requestOptions.HeaderParameters.Add("Accept", requestAcceptHeader);

            // The key must match the {trackerId} placeholder in the path passed to Put below;
            // ClientUtils converts the integer to its string form.
            requestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId));
            // The page size is optional; when it is null, no resultPageSize query parameter is
            // sent.
            if (resultPageSize != null)
                requestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "resultPageSize", resultPageSize));

            // The request model becomes the body, which the client sends under the Content-Type
            // chosen above.
            requestOptions.Data = updateTrackerItemChildrenRequest;

            // Tags the request with the operation name and the caller's operationIndex (0 by
            // default), both carried to the client with the options.
            requestOptions.Operation = "TrackerItemApi.ReplaceChildrenOfTracker";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuthentication) required
            if (!String.IsNullOrEmpty(Configuration.Username) || (!String.IsNullOrEmpty(Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                // Basic credentials are "username:password" encoded with Base64. This branch runs
                // when a username is set, or when only a password is set and no Authorization
                // header exists yet. With an empty username and the password "p", the encoded text
                // is ":p".
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Uses the key the configuration holds under "Authorization", with any configured
                // prefix, as the header value whenever that key is non-empty.
                requestOptions.HeaderParameters.Add("Authorization", Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (BearerToken) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // Bearer is the last scheme checked and is added only when neither earlier branch
                // has set an Authorization header.
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }


            // make the HTTP request
            var result = this.Client.Put<TrackerItemReferenceSearchResult>("/v3/trackers/{trackerId}/children", requestOptions, Configuration);
            // The status code is captured for the debug record built below.
            HttpStatusCode httpStatusCode = result.StatusCode;
            // Newtonsoft re-serializes the deserialized payload to JSON text so the typed content
            // can be logged as a string.
            string httpContent = Newtonsoft.Json.JsonConvert.SerializeObject(result.Content);

            // If no ExceptionFactory is configured, no status check happens here, and any
            // response, including one with an error status, is returned unchanged.
            if (ExceptionFactory != null)
            {
                // The factory receives the operation name and the whole response and returns null
                // when it accepts the response; the rules for rejecting one live in the factory.
                Exception exception = ExceptionFactory("ReplaceChildrenOfTracker", result);
                // Repackages the status, headers, JSON text and raw content as a string-typed
                // response used only for the debug log entry.
                ApiResponse<string> changeLog = new ApiResponse<string>(httpStatusCode, result.Headers, httpContent, result.RawContent);
                _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(changeLog, Newtonsoft.Json.Formatting.None)}");
                // The throw comes after logging, so responses the factory rejects are logged too.
                if (exception != null) throw exception;
            }

            // Returns the typed response with status, headers and deserialized Data, so the caller
            // can read the payload or the metadata.
            return result;
        }

        /// <summary>
        /// Sets the direct child tracker items of a tracker.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;The REST user must have &lt;b&gt;Item locking privileges&lt;/b&gt; in the target tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Task of TrackerItemReferenceSearchResult</returns>
        public async System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerAsync(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Awaits the full-response variant and passes every argument on, including the
            // cancellation token. ConfigureAwait(false) means the continuation does not need to
            // resume on the caller's synchronization context.
            ApiResponse<TrackerItemReferenceSearchResult> localVarResponse = await ReplaceChildrenOfTrackerWithHttpInfoAsync(trackerId, updateTrackerItemChildrenRequest, resultPageSize, operationIndex, cancellationToken).ConfigureAwait(false);
            // Only the deserialized payload reaches the caller; the status code and headers are
            // dropped here.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Sets the direct child tracker items of a tracker.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;The REST user must have &lt;b&gt;Item locking privileges&lt;/b&gt; in the target tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Task of ApiResponse (TrackerItemReferenceSearchResult)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<TrackerItemReferenceSearchResult>> ReplaceChildrenOfTrackerWithHttpInfoAsync(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // verify the required parameter 'updateTrackerItemChildrenRequest' is set
            if (updateTrackerItemChildrenRequest == null)
                throw new ApiException(400, "Missing required parameter 'updateTrackerItemChildrenRequest' when calling TrackerItemApi->ReplaceChildrenOfTracker");

            // Assembles the request the same way as the synchronous variant but writes no argument
            // or result logs.
            var requestOptions = new RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            // to determine the Content-Type header
            string[] _contentTypes1 = new string[] {
                "application/json"
            };
            string _contentType = ClientUtils.SelectHeaderContentType(_contentTypes);
            if (_contentType != null)
                requestOptions.HeaderParameters.Add("Content-Type", _contentType);

            // to determine the Accept header
            string requestAcceptHeader = ClientUtils.SelectHeaderAccept(_contentTypes1);
            if (requestAcceptHeader != null)
                requestOptions.HeaderParameters.Add("Accept", requestAcceptHeader);

            // Fills the {trackerId} placeholder of the tracker path used by PutAsync below.
            requestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId));
            if (resultPageSize != null)
                requestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "resultPageSize", resultPageSize));

            // The request model is sent as the JSON body.
            requestOptions.Data = updateTrackerItemChildrenRequest;

            requestOptions.Operation = "TrackerItemApi.ReplaceChildrenOfTracker";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuthentication) required
            if (!String.IsNullOrEmpty(Configuration.Username) || (!String.IsNullOrEmpty(Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (BearerToken) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }


            // make the HTTP request
            var result = await this.AsynchronousClient.PutAsync<TrackerItemReferenceSearchResult>("/v3/trackers/{trackerId}/children", requestOptions, Configuration, cancellationToken).ConfigureAwait(false);

            // The same rule as the synchronous path applies: without a factory, the response is
            // not checked before it is returned.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ReplaceChildrenOfTracker", result);
                if (exception != null) throw exception;
            }

            // The caller receives the full response, including status and headers.
            return result;
        }

        /// <summary>
        /// Sets the direct child tracker items of an item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;The REST user must have &lt;b&gt;Item locking privileges&lt;/b&gt; in the tracker of the target tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Success</returns>
        public TrackerItemReferenceSearchResult ReplaceChildrenOfTrackerItem(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0)
        {
            // Blocks on the synchronous full-response call, forwarding the item id, request and
            // page size.
            ApiResponse<TrackerItemReferenceSearchResult> localVarResponse = ReplaceChildrenOfTrackerItemWithHttpInfo(itemId, updateTrackerItemChildrenRequest, resultPageSize);
            // Returns only the deserialized payload and discards the status code and headers.
            return localVarResponse.Data;
        }

        /// <summary>
        /// Sets the direct child tracker items of an item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;The REST user must have &lt;b&gt;Item locking privileges&lt;/b&gt; in the tracker of the target tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Success</returns>
        public ApiResponse<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerItemWithHttpInfo(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0)
        {
            // Same argument log as the tracker variant, keyed by itemId instead of trackerId.
            string _method = "";
            _method += "itemId:" + itemId + ", ";
            _method += "updateTrackerItemChildrenRequest:" + updateTrackerItemChildrenRequest + ", ";

            // verify the required parameter 'updateTrackerItemChildrenRequest' is set
            if (updateTrackerItemChildrenRequest == null)
                throw new ApiException(400, "Missing required parameter 'updateTrackerItemChildrenRequest' when calling TrackerItemApi->ReplaceChildrenOfTrackerItem");
            // Reached only after the body check passes, as in the tracker variant.
            _method += "resultPageSize:" + resultPageSize + ", ";
            // Drops the final ", ", so "itemId:12, updateTrackerItemChildrenRequest:X,
            // resultPageSize:, " ends in "resultPageSize:" when no page size is given.
            if (_method.Length >= 2)
            {
                _method = _method.Substring(0, _method.Length - 2);
            }

            // The logged operation name matches the one set on the request options below, which
            // makes log entries and requests easy to match.
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.ReplaceChildrenOfTrackerItem({_method});");

            // Starts a separate options object, so nothing from an earlier call carries into this
            // one.
            var requestOptions = new RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            // to determine the Content-Type header
            string[] _contentTypes1 = new string[] {
                "application/json"
            };
            string _contentType = ClientUtils.SelectHeaderContentType(_contentTypes);
            if (_contentType != null)
                requestOptions.HeaderParameters.Add("Content-Type", _contentType);

            // to determine the Accept header
            string requestAcceptHeader = ClientUtils.SelectHeaderAccept(_contentTypes1);
            if (requestAcceptHeader != null)
                requestOptions.HeaderParameters.Add("Accept", requestAcceptHeader);

            // This key fills {itemId} in "/v3/items/{itemId}/children", which is the only thing
            // separating this request from the tracker variant's
            // "/v3/trackers/{trackerId}/children".
            requestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId));
            if (resultPageSize != null)
                requestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "resultPageSize", resultPageSize));

            // The body type is the same request model the tracker variant uses.
            requestOptions.Data = updateTrackerItemChildrenRequest;

            // The operation name passed to the client and to ExceptionFactory is what tells this
            // call apart from the tracker-level replace.
            requestOptions.Operation = "TrackerItemApi.ReplaceChildrenOfTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuthentication) required
            if (!String.IsNullOrEmpty(Configuration.Username) || (!String.IsNullOrEmpty(Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (BearerToken) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }


            // make the HTTP request
            var result = this.Client.Put<TrackerItemReferenceSearchResult>("/v3/items/{itemId}/children", requestOptions, Configuration);
            // Captured only so it can be written into the debug record.
            HttpStatusCode httpStatusCode = result.StatusCode;
            string httpContent = Newtonsoft.Json.JsonConvert.SerializeObject(result.Content);

            if (ExceptionFactory != null)
            {
                // The factory is given the item-level operation name, so any exception it builds
                // can name this call.
                Exception exception = ExceptionFactory("ReplaceChildrenOfTrackerItem", result);
                ApiResponse<string> changeLog = new ApiResponse<string>(httpStatusCode, result.Headers, httpContent, result.RawContent);
                // Logged in compact JSON (Formatting.None) to keep the entry on one line.
                _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(changeLog, Newtonsoft.Json.Formatting.None)}");
                if (exception != null) throw exception;
            }

            // Returns the full typed response when the factory is absent or raises nothing.
            return result;
        }

        /// <summary>
        /// Sets the direct child tracker items of an item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;The REST user must have &lt;b&gt;Item locking privileges&lt;/b&gt; in the tracker of the target tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Task of TrackerItemReferenceSearchResult</returns>
        public async System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerItemAsync(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Forwards every argument, including operationIndex and the cancellation token, to the
            // async full-response variant.
            ApiResponse<TrackerItemReferenceSearchResult> localVarResponse = await ReplaceChildrenOfTrackerItemWithHttpInfoAsync(itemId, updateTrackerItemChildrenRequest, resultPageSize, operationIndex, cancellationToken).ConfigureAwait(false);
            // Only Data is returned; the status code and headers are discarded.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Sets the direct child tracker items of an item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;The REST user must have &lt;b&gt;Item locking privileges&lt;/b&gt; in the tracker of the target tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Task of ApiResponse (TrackerItemReferenceSearchResult)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<TrackerItemReferenceSearchResult>> ReplaceChildrenOfTrackerItemWithHttpInfoAsync(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // verify the required parameter 'updateTrackerItemChildrenRequest' is set
            if (updateTrackerItemChildrenRequest == null)
                throw new ApiException(400, "Missing required parameter 'updateTrackerItemChildrenRequest' when calling TrackerItemApi->ReplaceChildrenOfTrackerItem");

            // Asynchronous item-level request, assembled without debug logging.
            var requestOptions = new RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };

            // to determine the Content-Type header
            string[] _contentTypes1 = new string[] {
                "application/json"
            };
            string _contentType = ClientUtils.SelectHeaderContentType(_contentTypes);
            if (_contentType != null)
                requestOptions.HeaderParameters.Add("Content-Type", _contentType);

            // to determine the Accept header
            string requestAcceptHeader = ClientUtils.SelectHeaderAccept(_contentTypes1);
            if (requestAcceptHeader != null)
                requestOptions.HeaderParameters.Add("Accept", requestAcceptHeader);

            // Fills the {itemId} placeholder of the item children path used by PutAsync below.
            requestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId));
            if (resultPageSize != null)
                requestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "resultPageSize", resultPageSize));

            requestOptions.Data = updateTrackerItemChildrenRequest;

            requestOptions.Operation = "TrackerItemApi.ReplaceChildrenOfTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuthentication) required
            if (!String.IsNullOrEmpty(Configuration.Username) || (!String.IsNullOrEmpty(Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (BearerToken) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }


            // make the HTTP request
            var result = await this.AsynchronousClient.PutAsync<TrackerItemReferenceSearchResult>("/v3/items/{itemId}/children", requestOptions, Configuration, cancellationToken).ConfigureAwait(false);

            // Without a configured factory, the response is returned with no error check.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ReplaceChildrenOfTrackerItem", result);
                if (exception != null) throw exception;
            }

            // Returns the whole response so the caller can inspect status and headers.
            return result;
        }

        /// <summary>
        /// Releases the lock on the item.&lt;br&gt;&lt;br&gt;Unlocks the specified item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;&lt;b&gt;Required scope:&lt;/b&gt; trackeritem.lock:unlock
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns></returns>
        public void UnlockTrackerItem(int itemId, int operationIndex = 0)
        {
            // The void wrapper discards the response, so failures surface only as exceptions
            // thrown during the call.
            UnlockTrackerItemWithHttpInfo(itemId);
        }

        /// <summary>
        /// Releases the lock on the item.&lt;br&gt;&lt;br&gt;Unlocks the specified item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;&lt;b&gt;Required scope:&lt;/b&gt; trackeritem.lock:unlock
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns></returns>
        public ApiResponse<object> UnlockTrackerItemWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // Only the item id goes into the log, since this call has no body and no query
            // parameters.
            string _method = "";
            _method += "itemId:" + itemId + ", ";
            // Trims the trailing separator, so "itemId:12, " becomes "itemId:12".
            if (_method.Length >= 2)
            {
                _method = _method.Substring(0, _method.Length - 2);
            }

            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.UnlockTrackerItem({_method});");

            // The DELETE request gets its own fresh options object.
            var requestOptions = new RequestOptions();

            // The candidate list is empty because the DELETE sends no body. What ClientUtils
            // returns for an empty list decides whether a Content-Type header appears, and the
            // null check below skips the header when it returns null.
            string[] _contentTypes = new string[] {
            };

            // to determine the Content-Type header
            string[] _contentTypes1 = new string[] {
                "application/json"
            };
            // With no candidate types, this selection governs whether any Content-Type header is
            // sent.
            string _contentType = ClientUtils.SelectHeaderContentType(_contentTypes);
            if (_contentType != null)
                requestOptions.HeaderParameters.Add("Content-Type", _contentType);

            // to determine the Accept header
            string requestAcceptHeader = ClientUtils.SelectHeaderAccept(_contentTypes1);
            if (requestAcceptHeader != null)
                requestOptions.HeaderParameters.Add("Accept", requestAcceptHeader);

            // The key must match {itemId} in "/v3/items/{itemId}/lock".
            requestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId));

            // No Data is assigned, so the request carries no body.
            requestOptions.Operation = "TrackerItemApi.UnlockTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuthentication) required
            if (!String.IsNullOrEmpty(Configuration.Username) || (!String.IsNullOrEmpty(Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (BearerToken) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }


            // make the HTTP request
            var result = this.Client.Delete<object>("/v3/items/{itemId}/lock", requestOptions, Configuration);
            // Captured only for the debug record below.
            HttpStatusCode httpStatusCode = result.StatusCode;
            // The untyped content is serialized back to JSON text so it can be logged.
            string httpContent = Newtonsoft.Json.JsonConvert.SerializeObject(result.Content);

            if (ExceptionFactory != null)
            {
                // The factory sees the unlock operation name and can turn the response into an
                // exception.
                Exception exception = ExceptionFactory("UnlockTrackerItem", result);
                ApiResponse<string> changeLog = new ApiResponse<string>(httpStatusCode, result.Headers, httpContent, result.RawContent);
                // The result is logged whether or not the factory returned an exception.
                _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(changeLog, Newtonsoft.Json.Formatting.None)}");
                if (exception != null) throw exception;
            }

            // The payload type is object because this endpoint's response body has no model here.
            return result;
        }

        /// <summary>
        /// Releases the lock on the item.&lt;br&gt;&lt;br&gt;Unlocks the specified item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;&lt;b&gt;Required scope:&lt;/b&gt; trackeritem.lock:unlock
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task UnlockTrackerItemAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Awaits the full-response variant and discards its result; the task completes when
            // the DELETE finishes or fails with an exception.
            await UnlockTrackerItemWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false);

        }

        /// <summary>
        /// Releases the lock on the item.&lt;br&gt;&lt;br&gt;Unlocks the specified item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;&lt;b&gt;Required scope:&lt;/b&gt; trackeritem.lock:unlock
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<object>> UnlockTrackerItemWithHttpInfoAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Asynchronous unlock request, built without debug logging.
            var requestOptions = new RequestOptions();

            string[] _contentTypes = new string[] {
            };

            // to determine the Content-Type header
            string[] _contentTypes1 = new string[] {
                "application/json"
            };
            string _contentType = ClientUtils.SelectHeaderContentType(_contentTypes);
            if (_contentType != null)
                requestOptions.HeaderParameters.Add("Content-Type", _contentType);

            // to determine the Accept header
            string requestAcceptHeader = ClientUtils.SelectHeaderAccept(_contentTypes1);
            if (requestAcceptHeader != null)
                requestOptions.HeaderParameters.Add("Accept", requestAcceptHeader);

            // Fills {itemId} in the lock path passed to DeleteAsync below.
            requestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId));

            // The operation name matches the synchronous unlock, so ExceptionFactory handles both
            // the same way.
            requestOptions.Operation = "TrackerItemApi.UnlockTrackerItem";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuthentication) required
            if (!String.IsNullOrEmpty(Configuration.Username) || (!String.IsNullOrEmpty(Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(Configuration.Username + ":" + Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (BearerToken) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }


            // make the HTTP request
            var result = await this.AsynchronousClient.DeleteAsync<object>("/v3/items/{itemId}/lock", requestOptions, Configuration, cancellationToken).ConfigureAwait(false);

            // Without a configured factory, the response is not checked.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("UnlockTrackerItem", result);
                if (exception != null) throw exception;
            }

            // Returns the untyped response, whose status and headers are the only useful content.
            return result;
        }

        /// <summary>
        /// Updates the specific custom field of a tracker item.&lt;br&gt;&lt;br&gt;&lt;b&gt;Restrictions:&lt;/b&gt;&lt;ADMIN /&gt;&lt;br /&gt;&lt;b&gt;Required scope:&lt;/b&gt; trackeritem.custom-fields:update
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">A server side error occurred.</exception>
        /// <returns>Success</returns>
        public TrackerItem UpdateCustomFieldTrackerItem(int itemId, UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default, int operationIndex = 0)
        {
            // Runs the synchronous full-response update, forwarding the item id, the field update
            // model and the optional quiet-mode flag.
            ApiResponse<TrackerItem> localVarResponse = UpdateCustomFieldTrackerItemWithHttpInfo(itemId, updateTrackerItemField, quietMode);
            // Returns only the updated TrackerItem payload; the status code and headers are
            // dropped.
            return localVarResponse.Data;
        }
    }
}
