using System;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json;

using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using MelteBex.Components.Codebeamer.OpenApi.Client;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class TrackerItemApi : ITrackerItemApi, ITrackerItemApiSync, IApiAccessor, ITrackerItemApiAsync
    {
        /// <summary>
        /// Searches TrackerItems by CbQL Reference
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemSearchRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItemSearchResult</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemSearchResult> FindTrackerItemsByCbQLWithHttpInfo(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0)
        {
            

            // Parameters are collected as "name:value, " pairs for a single debug line. This runs
            // before the null check, and a null request contributes an empty value.
            string paramJSON = "";
            // The ?. keeps the null case from throwing here, so the explicit check below still
            // produces the 400 ApiException.
            paramJSON += "trackerItemSearchRequest:" + trackerItemSearchRequest?.ToString() + ", ";

            // verify the required parameter 'trackerItemSearchRequest' is set
            if (trackerItemSearchRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemSearchRequest' when calling TrackerItemApi->FindTrackerItemsByCbQL");
            // The separator is appended after every entry, so the string always ends with ", " and
            // this test always passes. Cutting two characters turns "trackerItemSearchRequest:X, "
            // into "trackerItemSearchRequest:X" for the log line.
            if (paramJSON.Length >= 2)
                paramJSON = paramJSON.Substring(0, paramJSON.Length - 2); // remove last ", " inserted in previous for each
            // Only the blocking variants log their call arguments and results. The async variants
            // do neither.
            _apiLogger.Debug("[OpenAPI] " + "TrackerItemApi" + "." + "FindTrackerItemsByCbQL" + "(" + paramJSON + ");");
            

            // Each call builds its own options, so headers and parameters never carry over between
            // requests.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };

            // to determine the Accept header
            String[] _accepts = new String[] {
                "application/json"
            };

            // A header is added only when a content type is selected from the list. A null result
            // leaves the header out.
            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // The search request becomes the POST body and is sent with the JSON content type
            // chosen above.
            requestOptions.Data = trackerItemSearchRequest;

            // The operation name and index travel with the request so the client can tell
            // operations apart.
            requestOptions.Operation = "TrackerItemApi.FindTrackerItemsByCbQL";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = this.Client.Post<TrackerItemSearchResult>("/v3/items/query", requestOptions, this.Configuration);

            // The numeric status is cast to HttpStatusCode for the logged result. Codes with no
            // named member still cast and keep their number.
            var localVarStatusCode = (HttpStatusCode)localVarResponse.StatusCode;
            // The body is serialized again as JSON, so the logged value is a quoted, escaped JSON
            // string rather than the raw text. A body of {"a":1} is logged as "{\"a\":1}".
            string reasonPhrase = JsonConvert.SerializeObject(localVarResponse.Content);

            // Without an exception factory, no result is logged and no status is checked, so an
            // error response is returned to the caller like a successful one.
            if (ExceptionFactory != null)
            {
                // The factory decides from the operation name and response whether the call
                // failed. A null result means the response is accepted.
                Exception exception = ExceptionFactory("FindTrackerItemsByCbQL", localVarResponse);
                // This string-typed copy of the response exists only for the debug log below. It
                // is built before the throw, so failed calls are logged too.
                var apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarStatusCode,
                localVarResponse.Headers,
                reasonPhrase,
                localVarResponse.RawContent);
                _apiLogger.Debug("[OpenAPI] " + "ApiResult: " + JsonConvert.SerializeObject(apiResult, Formatting.None));
                // The exception is thrown only after the result is logged, so the log keeps the
                // failing status and body.
                if (exception != null) throw exception;
            }

            // The typed response is returned as is. Data may be null when the status was an error
            // that the factory let through.
            return localVarResponse;
        }

        /// <summary>
        /// Searches TrackerItems by CbQL Reference
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemSearchRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemSearchResult</returns>
        public async System.Threading.Tasks.Task<TrackerItemSearchResult> FindTrackerItemsByCbQLAsync(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // ConfigureAwait(false) avoids resuming on the caller's context, so blocking on this
            // task from a UI thread does not deadlock here.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemSearchResult> localVarResponse = await FindTrackerItemsByCbQLWithHttpInfoAsync(trackerItemSearchRequest, operationIndex, cancellationToken).ConfigureAwait(false);
            // Only the payload is returned. Status and headers are dropped, and Data may be null
            // if the exception factory did not reject an error response.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Searches TrackerItems by CbQL Reference
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemSearchRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemSearchResult)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemSearchResult>> FindTrackerItemsByCbQLWithHttpInfoAsync(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'trackerItemSearchRequest' is set
            if (trackerItemSearchRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemSearchRequest' when calling TrackerItemApi->FindTrackerItemsByCbQL");

            // The async path repeats the required-parameter check above but writes no debug log.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };

            // to determine the Accept header
            String[] _accepts = new String[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            requestOptions.Data = trackerItemSearchRequest;

            requestOptions.Operation = "TrackerItemApi.FindTrackerItemsByCbQL";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<TrackerItemSearchResult>("/v3/items/query", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // As in the blocking path, a missing exception factory means error responses are
            // returned without throwing.
            if (ExceptionFactory != null)
            {
                // The same operation name as the blocking call is passed, so the factory treats
                // both variants alike.
                Exception exception = ExceptionFactory("FindTrackerItemsByCbQL", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Baseline relations of the given item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">The ID of the TrackerItem to retrieve the relations of</param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemId&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="page">The number of records skipped within the result of a query. Defines the Nth page from where the result should be fetched. (zero-based index). This is only relevant in conjunction with the &#x60;pageSize&#x60;. (optional)</param>
        /// <param name="pageSize">The number of all TrackerItems that can be returned in a response. If too many TrackerItems match the given request, Codebeamer splits the result into pages. The current page and number of total pages are returned as part of the retuned object. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItemRelationsResult</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemRelationsResult GetBaselineTrackerItemRelations(int itemId, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // This wrapper discards status and headers. Use the WithHttpInfo variant when those
            // are needed.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemRelationsResult> localVarResponse = GetBaselineTrackerItemRelationsWithHttpInfo(itemId, baselineId, page, pageSize, operationIndex);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Baseline relations of the given item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">The ID of the TrackerItem to retrieve the relations of</param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemId&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="page">The number of records skipped within the result of a query. Defines the Nth page from where the result should be fetched. (zero-based index). This is only relevant in conjunction with the &#x60;pageSize&#x60;. (optional)</param>
        /// <param name="pageSize">The number of all TrackerItems that can be returned in a response. If too many TrackerItems match the given request, Codebeamer splits the result into pages. The current page and number of total pages are returned as part of the retuned object. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItemRelationsResult</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemRelationsResult> GetBaselineTrackerItemRelationsWithHttpInfo(int itemId, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            

            // itemId is a non-nullable int and always has a value. The optional values print empty
            // when null, e.g. "itemId:5, baselineId:, page:, pageSize:".
            string paramJSON = "";
            paramJSON += "itemId:" + itemId.ToString() + ", ";
            paramJSON += "baselineId:" + baselineId?.ToString() + ", ";
            paramJSON += "page:" + page?.ToString() + ", ";
            paramJSON += "pageSize:" + pageSize?.ToString() + ", ";
            // The trailing ", " is always present, so the cut always applies. "itemId:5,
            // baselineId:7, page:0, pageSize:25, " becomes "itemId:5, baselineId:7, page:0,
            // pageSize:25".
            if (paramJSON.Length >= 2)
                paramJSON = paramJSON.Substring(0, paramJSON.Length - 2); // remove last ", " inserted in previous for each
            _apiLogger.Debug("[OpenAPI] " + "TrackerItemApi" + "." + "GetBaselineTrackerItemRelations" + "(" + paramJSON + ");");
            

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // This GET sends no body, so no content type is offered, and the header is added only
            // if the selection still yields a value.
            String[] _contentTypes = new String[] {
            };

            // to determine the Accept header
            String[] _accepts = new String[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // The key must match the {itemId} placeholder in the path template, or the placeholder
            // stays unreplaced.
            requestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId));
            // Omitted query parameters are left off entirely, so the server's own defaults apply
            // instead of any value sent by the client.
            if (baselineId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "baselineId", baselineId));
            }
            // page is zero-based and only meaningful together with pageSize. Either can still be
            // sent alone.
            if (page != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "page", page));
            }
            if (pageSize != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            }
            

            // The operation name must stay in step with the name passed to the exception factory
            // below.
            requestOptions.Operation = "TrackerItemApi.GetBaselineTrackerItemRelations";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = this.Client.Get<TrackerItemRelationsResult>("/v3/items/{itemId}/relations", requestOptions, this.Configuration);

            // The cast keeps the numeric code even when it has no named HttpStatusCode member.
            var localVarStatusCode = (HttpStatusCode)localVarResponse.StatusCode;
            // The body is serialized again as JSON and logged as a quoted string, not as the raw
            // text.
            string reasonPhrase = JsonConvert.SerializeObject(localVarResponse.Content);

            // Logging and the failure check happen only when an exception factory is set.
            // Otherwise any response is returned unchecked.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetBaselineTrackerItemRelations", localVarResponse);
                var apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarStatusCode,
                localVarResponse.Headers,
                reasonPhrase,
                localVarResponse.RawContent);
                _apiLogger.Debug("[OpenAPI] " + "ApiResult: " + JsonConvert.SerializeObject(apiResult, Formatting.None));
                // The result is logged before the exception is thrown, so failed calls are
                // recorded too.
                if (exception != null) throw exception;
            }

            // The response is returned unchanged. Its Data may be null for an error response the
            // factory accepted.
            return localVarResponse;
        }

        /// <summary>
        /// Baseline relations of the given item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">The ID of the TrackerItem to retrieve the relations of</param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemId&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="page">The number of records skipped within the result of a query. Defines the Nth page from where the result should be fetched. (zero-based index). This is only relevant in conjunction with the &#x60;pageSize&#x60;. (optional)</param>
        /// <param name="pageSize">The number of all TrackerItems that can be returned in a response. If too many TrackerItems match the given request, Codebeamer splits the result into pages. The current page and number of total pages are returned as part of the retuned object. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemRelationsResult</returns>
        public async System.Threading.Tasks.Task<TrackerItemRelationsResult> GetBaselineTrackerItemRelationsAsync(int itemId, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The token is passed through to the HTTP call, and only the payload is returned.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemRelationsResult> localVarResponse = await GetBaselineTrackerItemRelationsWithHttpInfoAsync(itemId, baselineId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Baseline relations of the given item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">The ID of the TrackerItem to retrieve the relations of</param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemId&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="page">The number of records skipped within the result of a query. Defines the Nth page from where the result should be fetched. (zero-based index). This is only relevant in conjunction with the &#x60;pageSize&#x60;. (optional)</param>
        /// <param name="pageSize">The number of all TrackerItems that can be returned in a response. If too many TrackerItems match the given request, Codebeamer splits the result into pages. The current page and number of total pages are returned as part of the retuned object. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemRelationsResult)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemRelationsResult>> GetBaselineTrackerItemRelationsWithHttpInfoAsync(int itemId, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // There are no required reference parameters here, so the async variant starts
            // directly with the request options and logs nothing.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
            };

            // to determine the Accept header
            String[] _accepts = new String[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // The path value is written with the same conversion as the blocking variant, keeping
            // both URLs identical.
            requestOptions.PathParameters.Add("itemId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(itemId));
            // Null optional values are skipped, so the query string carries only what the caller
            // gave.
            if (baselineId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "baselineId", baselineId));
            }
            if (page != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "page", page));
            }
            if (pageSize != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            }
            

            requestOptions.Operation = "TrackerItemApi.GetBaselineTrackerItemRelations";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemRelationsResult>("/v3/items/{itemId}/relations", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // Without a factory, errors come back as ordinary responses instead of exceptions.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetBaselineTrackerItemRelations", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Baseline relations of the given tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemIds&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerItemRelationsResult&gt;</returns>
        public List<TrackerItemRelationsResult> GetBaselineTrackerItemsRelations(TrackerItemsRequest trackerItemsRequest, int? baselineId = default(int?), int operationIndex = 0)
        {
            // The list is returned as the server sent it. It may be null when an error response
            // was not turned into an exception.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerItemRelationsResult>> localVarResponse = GetBaselineTrackerItemsRelationsWithHttpInfo(trackerItemsRequest, baselineId, operationIndex);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Baseline relations of the given tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemIds&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerItemRelationsResult&gt;</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerItemRelationsResult>> GetBaselineTrackerItemsRelationsWithHttpInfo(TrackerItemsRequest trackerItemsRequest, int? baselineId = default(int?), int operationIndex = 0)
        {
            

            // The request is logged through its ToString. A null request adds only the name, but
            // the check below throws before the line is written.
            string paramJSON = "";
            paramJSON += "trackerItemsRequest:" + trackerItemsRequest?.ToString() + ", ";

            // verify the required parameter 'trackerItemsRequest' is set
            if (trackerItemsRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemsRequest' when calling TrackerItemApi->GetBaselineTrackerItemsRelations");
            // baselineId is appended after the required check, so it shows up only in the log of
            // calls that pass validation. A null value prints as "baselineId:".
            paramJSON += "baselineId:" + baselineId?.ToString() + ", ";
            // The trailing ", " always exists, so the cut always applies, giving
            // "trackerItemsRequest:X, baselineId:3" from "trackerItemsRequest:X, baselineId:3, ".
            if (paramJSON.Length >= 2)
                paramJSON = paramJSON.Substring(0, paramJSON.Length - 2); // remove last ", " inserted in previous for each
            _apiLogger.Debug("[OpenAPI] " + "TrackerItemApi" + "." + "GetBaselineTrackerItemsRelations" + "(" + paramJSON + ");");
            

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };

            // to determine the Accept header
            String[] _accepts = new String[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // baselineId goes in the query string while the item list goes in the body. When it is
            // null, the parameter is left out.
            if (baselineId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "baselineId", baselineId));
            }

            // The item list is sent as the JSON body of a POST, since a GET here would carry no
            // body.
            requestOptions.Data = trackerItemsRequest;

            // This name is distinct from the single-item operation, so both can be identified
            // separately.
            requestOptions.Operation = "TrackerItemApi.GetBaselineTrackerItemsRelations";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = this.Client.Post<List<TrackerItemRelationsResult>>("/v3/items/relations", requestOptions, this.Configuration);

            // The cast keeps the numeric code for the logged result even if it has no named
            // member.
            var localVarStatusCode = (HttpStatusCode)localVarResponse.StatusCode;
            string reasonPhrase = JsonConvert.SerializeObject(localVarResponse.Content);

            // Logging and rejecting failures both depend on an exception factory being set.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetBaselineTrackerItemsRelations", localVarResponse);
                var apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarStatusCode,
                localVarResponse.Headers,
                reasonPhrase,
                localVarResponse.RawContent);
                _apiLogger.Debug("[OpenAPI] " + "ApiResult: " + JsonConvert.SerializeObject(apiResult, Formatting.None));
                // The exception is raised after the result is logged.
                if (exception != null) throw exception;
            }

            // The returned list may be null when the server answered with an error the factory
            // accepted.
            return localVarResponse;
        }

        /// <summary>
        /// Baseline relations of the given tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemIds&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerItemRelationsResult&gt;</returns>
        public async System.Threading.Tasks.Task<List<TrackerItemRelationsResult>> GetBaselineTrackerItemsRelationsAsync(TrackerItemsRequest trackerItemsRequest, int? baselineId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Only the list is returned. Status and headers are dropped.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerItemRelationsResult>> localVarResponse = await GetBaselineTrackerItemsRelationsWithHttpInfoAsync(trackerItemsRequest, baselineId, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Baseline relations of the given tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">The ID of the latest Tracker Item Baseline of the given &#x60;itemIds&#x60; before which the Tracker Item&#39;s relations are fetched (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerItemRelationsResult&gt;)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerItemRelationsResult>>> GetBaselineTrackerItemsRelationsWithHttpInfoAsync(TrackerItemsRequest trackerItemsRequest, int? baselineId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'trackerItemsRequest' is set
            if (trackerItemsRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItemsRequest' when calling TrackerItemApi->GetBaselineTrackerItemsRelations");

            // This path validates the request above but writes no debug log, unlike the blocking
            // variant.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };

            // to determine the Accept header
            String[] _accepts = new String[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // The query parameter is added only for a non-null baseline. Otherwise it is omitted.
            if (baselineId != null)
            {
                requestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "baselineId", baselineId));
            }

            // The same request object is the POST body, serialized with the JSON content type.
            requestOptions.Data = trackerItemsRequest;

            requestOptions.Operation = "TrackerItemApi.GetBaselineTrackerItemsRelations";
            requestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<List<TrackerItemRelationsResult>>("/v3/items/relations", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // A missing factory lets error responses through without an exception.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetBaselineTrackerItemsRelations", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Queries options for a single choice of options field
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="fieldId"></param>
        /// <param name="page">The number of records skipped within the result of a query. Defines the Nth page from where the result should be fetched. (zero-based index). This is only relevant in conjunction with the &#x60;pageSize&#x60;. (optional)</param>
        /// <param name="pageSize">The number of all TrackerItems that can be returned in a response. If too many TrackerItems match the given request, Codebeamer splits the result into pages. The current page and number of total pages are returned as part of the retuned object. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ReferenceSearchResult</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ReferenceSearchResult GetChoiceOptions(int itemId, int fieldId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // The options are read page by page through page and pageSize. Only the payload is
            // returned, and it may be null for an error the factory accepted.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ReferenceSearchResult> localVarResponse = GetChoiceOptionsWithHttpInfo(itemId, fieldId, page, pageSize, operationIndex);
            return localVarResponse.Data;
        }
    }
}
