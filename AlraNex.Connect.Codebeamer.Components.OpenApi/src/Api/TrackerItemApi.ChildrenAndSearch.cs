/*
 * Wraps the tracker item HTTP endpoints of a v3 REST API: adding children, bulk field updates,
 * child and item searches, choice options, field accessibility, item details, history, reviews,
 * transitions and locking. Each operation is layered. A private builder turns the arguments into a
 * RequestOptions holding path parameters, optional query parameters and an optional JSON body. The
 * WithHttpInfo variants send those options through the synchronous Client or the
 * AsynchronousClient with the shared Configuration and pass the response through Checked under the
 * operation's name. The plain variants unwrap Data. Because the sync and async paths call the same
 * builder, they send the same request and differ only in transport and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class TrackerItemApi : ApiAccessorBase
    {
        /// <summary>
        /// AddChildToTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemChildReference AddChildToTracker(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0)
        {
            // Returns only the deserialized body; status code and headers in the ApiResponse are
            // dropped here, so a caller who needs them should call AddChildToTrackerWithHttpInfo
            // directly.
            return AddChildToTrackerWithHttpInfo(trackerId, trackerItemRevision, operationIndex).Data;
        }

        /// <summary>
        /// AddChildToTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemChildReference> AddChildToTrackerWithHttpInfo(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<TrackerItemChildReference>("/v3/trackers/{trackerId}/children", AddChildToTrackerRequestOptions(trackerId, trackerItemRevision, operationIndex), this.Configuration);
            // The options builder is evaluated as an argument before Post runs, so anything it
            // throws happens before a request is sent. Checked receives the operation name along
            // with the response, and its return value becomes this method's result.
            return Checked("AddChildToTracker", localVarResponse);
        }

        /// <summary>
        /// AddChildToTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemChildReference> AddChildToTrackerAsync(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Awaits the HttpInfo variant and keeps only Data. ConfigureAwait(false) resumes
            // without the caller's captured synchronization context, and the token is passed on so
            // the request itself can be cancelled.
            return (await AddChildToTrackerWithHttpInfoAsync(trackerId, trackerItemRevision, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// AddChildToTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemChildReference>> AddChildToTrackerWithHttpInfoAsync(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<TrackerItemChildReference>("/v3/trackers/{trackerId}/children", AddChildToTrackerRequestOptions(trackerId, trackerItemRevision, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Uses the same builder and path template as the synchronous POST, so the two variants
            // cannot drift apart in what they send.
            return Checked("AddChildToTracker", localVarResponse);
        }

        /// <summary>
        /// Request options of AddChildToTracker: /v3/trackers/{trackerId}/children
        /// </summary>
        private RequestOptions AddChildToTrackerRequestOptions(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex)
        {
            // Runs before any options exist, so the body argument is validated first. The third
            // argument identifies the operation in the Class->Method form for whatever Require
            // reports.
            Require(trackerItemRevision, "trackerItemRevision", "TrackerItemApi->AddChildToTracker");
            // The single JSON content type matches the body set below; the operation name and
            // operationIndex are handed to NewRequestOptions unchanged.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "TrackerItemApi.AddChildToTracker", operationIndex);
            // The key must match the {trackerId} placeholder in the path template used by both
            // callers; the int is turned to text by ClientUtils.ParameterToString.
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            // The whole revision object becomes the request body; this operation adds nothing to
            // the query string.
            localVarRequestOptions.Data = trackerItemRevision;
            // A new options object is built on every call, so no request state is carried between
            // calls.
            return localVarRequestOptions;
        }

        /// <summary>
        /// AddChildToTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemChildReference AddChildToTrackerItem(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0)
        {
            // Thin wrapper that discards everything but the response body of the item-level child
            // POST.
            return AddChildToTrackerItemWithHttpInfo(itemId, trackerItemRevision, operationIndex).Data;
        }

        /// <summary>
        /// AddChildToTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemChildReference> AddChildToTrackerItemWithHttpInfo(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<TrackerItemChildReference>("/v3/items/{itemId}/children", AddChildToTrackerItemRequestOptions(itemId, trackerItemRevision, operationIndex), this.Configuration);
            // Same shape as AddChildToTracker, but the parent is an item, so the template is
            // /v3/items/{itemId}/children rather than the tracker route.
            return Checked("AddChildToTrackerItem", localVarResponse);
        }

        /// <summary>
        /// AddChildToTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemChildReference> AddChildToTrackerItemAsync(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // The async form forwards the cancellation token and returns Data once the HttpInfo
            // call completes; ConfigureAwait(false) avoids resuming on the caller's context.
            return (await AddChildToTrackerItemWithHttpInfoAsync(itemId, trackerItemRevision, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// AddChildToTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemChildReference>> AddChildToTrackerItemWithHttpInfoAsync(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<TrackerItemChildReference>("/v3/items/{itemId}/children", AddChildToTrackerItemRequestOptions(itemId, trackerItemRevision, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // The name passed to Checked is the operation name, matching the name given to
            // NewRequestOptions in the builder below.
            return Checked("AddChildToTrackerItem", localVarResponse);
        }

        /// <summary>
        /// Request options of AddChildToTrackerItem: /v3/items/{itemId}/children
        /// </summary>
        private RequestOptions AddChildToTrackerItemRequestOptions(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex)
        {
            // The revision is required here just as in the tracker-level builder; an itemId of any
            // int value is not checked and goes straight into the path.
            Require(trackerItemRevision, "trackerItemRevision", "TrackerItemApi->AddChildToTrackerItem");
            // The body is sent as JSON, so the content type list holds exactly that one entry.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "TrackerItemApi.AddChildToTrackerItem", operationIndex);
            // Fills the {itemId} placeholder of the item route; no query parameters are used by
            // this operation.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // The revision object is the body; the server-side parent comes only from the path.
            localVarRequestOptions.Data = trackerItemRevision;
            // Returns the completed options to whichever of the sync or async senders asked for
            // them.
            return localVarRequestOptions;
        }

        /// <summary>
        /// BulkUpdateTrackerItemFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public BulkOperationResponse BulkUpdateTrackerItemFields(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default(bool?), int operationIndex = 0)
        {
            // Returns the BulkOperationResponse body only; atomic defaults to null, which means no
            // atomic parameter is sent at all.
            return BulkUpdateTrackerItemFieldsWithHttpInfo(updateTrackerItemFieldWithItemId, atomic, operationIndex).Data;
        }

        /// <summary>
        /// BulkUpdateTrackerItemFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<BulkOperationResponse> BulkUpdateTrackerItemFieldsWithHttpInfo(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default(bool?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Put<BulkOperationResponse>("/v3/items/fields", BulkUpdateTrackerItemFieldsRequestOptions(updateTrackerItemFieldWithItemId, atomic, operationIndex), this.Configuration);
            // Uses PUT on /v3/items/fields, a fixed route with no path placeholders, since every
            // item id travels inside the list elements of the body.
            return Checked("BulkUpdateTrackerItemFields", localVarResponse);
        }

        /// <summary>
        /// BulkUpdateTrackerItemFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<BulkOperationResponse> BulkUpdateTrackerItemFieldsAsync(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Delegates to BulkUpdateTrackerItemFieldsWithHttpInfoAsync with the same arguments
            // plus the token, then returns only Data.
            return (await BulkUpdateTrackerItemFieldsWithHttpInfoAsync(updateTrackerItemFieldWithItemId, atomic, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Request options of BulkUpdateTrackerItemFields: /v3/items/fields
        /// </summary>
        private RequestOptions BulkUpdateTrackerItemFieldsRequestOptions(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic, int operationIndex)
        {
            // The list argument is the body and is required; an empty list still passes this call
            // and is sent as-is.
            Require(updateTrackerItemFieldWithItemId, "updateTrackerItemFieldWithItemId", "TrackerItemApi->BulkUpdateTrackerItemFields");
            // The list is serialized as the JSON body, so this builder declares a JSON content
            // type, unlike the GET builders further down.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "TrackerItemApi.BulkUpdateTrackerItemFields", operationIndex);
            // Body and query parameters are independent here: the list goes in the body while
            // atomic, if given, goes in the query.
            localVarRequestOptions.Data = updateTrackerItemFieldWithItemId;
            // Only a non-null atomic is added, so true and false are both sent explicitly while
            // null leaves the choice to the server's own default.
            if (atomic != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "atomic", atomic));
            // The finished options carry one body and at most one query parameter.
            return localVarRequestOptions;
        }

        /// <summary>
        /// FindTrackerChildren
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemReferenceSearchResult> FindTrackerChildrenWithHttpInfo(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItemReferenceSearchResult>("/v3/trackers/{trackerId}/children", FindTrackerChildrenRequestOptions(trackerId, page, pageSize, operationIndex), this.Configuration);
            // A GET on the tracker children route, sharing its template with the POST in
            // AddChildToTracker; the HTTP verb is what tells listing from adding.
            return Checked("FindTrackerChildren", localVarResponse);
        }

        /// <summary>
        /// FindTrackerChildren
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> FindTrackerChildrenAsync(int trackerId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Unwraps the search result after awaiting the HttpInfo variant; page and pageSize
            // pass through unchanged, including null.
            return (await FindTrackerChildrenWithHttpInfoAsync(trackerId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// FindTrackerChildren
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult>> FindTrackerChildrenWithHttpInfoAsync(int trackerId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemReferenceSearchResult>("/v3/trackers/{trackerId}/children", FindTrackerChildrenRequestOptions(trackerId, page, pageSize, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Response is typed as TrackerItemReferenceSearchResult and handed to Checked under
            // the FindTrackerChildren name.
            return Checked("FindTrackerChildren", localVarResponse);
        }

        /// <summary>
        /// Request options of FindTrackerChildren: /v3/trackers/{trackerId}/children
        /// </summary>
        private RequestOptions FindTrackerChildrenRequestOptions(int trackerId, int? page, int? pageSize, int operationIndex)
        {
            // The content type array is empty because this GET sends no body.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.FindTrackerChildren", operationIndex);
            // Fills the {trackerId} placeholder; this is the only required value in the request.
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            // Page is sent only when the caller supplied one, so a null page lets the server pick
            // its default page.
            if (page != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "page", page));
            // Each paging value is tested on its own; for example page 3 with pageSize null adds
            // one query parameter, page, and nothing for size.
            if (pageSize != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            // Result has one path parameter and zero to two query parameters depending on which
            // paging values were given.
            return localVarRequestOptions;
        }

        /// <summary>
        /// FindTrackerItemChildren
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemReferenceSearchResult FindTrackerItemChildren(int itemId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // Sync entry for listing an item's children; it returns only the result body of the
            // HttpInfo call.
            return FindTrackerItemChildrenWithHttpInfo(itemId, page, pageSize, operationIndex).Data;
        }

        /// <summary>
        /// FindTrackerItemChildren
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemReferenceSearchResult> FindTrackerItemChildrenWithHttpInfo(int itemId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItemReferenceSearchResult>("/v3/items/{itemId}/children", FindTrackerItemChildrenRequestOptions(itemId, page, pageSize, operationIndex), this.Configuration);
            // GET on /v3/items/{itemId}/children, the same route the item-level add uses with
            // POST.
            return Checked("FindTrackerItemChildren", localVarResponse);
        }

        /// <summary>
        /// FindTrackerItemChildren
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> FindTrackerItemChildrenAsync(int itemId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Forwards itemId, both optional paging values and the token, then returns Data once
            // the response arrives.
            return (await FindTrackerItemChildrenWithHttpInfoAsync(itemId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// FindTrackerItemChildren
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult>> FindTrackerItemChildrenWithHttpInfoAsync(int itemId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemReferenceSearchResult>("/v3/items/{itemId}/children", FindTrackerItemChildrenRequestOptions(itemId, page, pageSize, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Checked gets the FindTrackerItemChildren name so its outcome can be tied to this
            // operation.
            return Checked("FindTrackerItemChildren", localVarResponse);
        }

        /// <summary>
        /// Request options of FindTrackerItemChildren: /v3/items/{itemId}/children
        /// </summary>
        private RequestOptions FindTrackerItemChildrenRequestOptions(int itemId, int? page, int? pageSize, int operationIndex)
        {
            // No body, so no content type is declared.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.FindTrackerItemChildren", operationIndex);
            // The item id is the only path parameter; it is always added because it is not
            // nullable.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // A null page is left out entirely rather than sent as an empty value.
            if (page != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "page", page));
            // Same rule for pageSize: with page 1 and pageSize 50 both are added, with both null
            // the query string stays empty.
            if (pageSize != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            // Returns the options shared by the sync and async item-children calls.
            return localVarRequestOptions;
        }

        /// <summary>
        /// FindTrackerItems
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemSearchResult FindTrackerItems(string queryString, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // Returns only the TrackerItemSearchResult; baselineId, page and pageSize default to
            // null and are then omitted.
            return FindTrackerItemsWithHttpInfo(queryString, baselineId, page, pageSize, operationIndex).Data;
        }

        /// <summary>
        /// FindTrackerItems
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemSearchResult> FindTrackerItemsWithHttpInfo(string queryString, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItemSearchResult>("/v3/items/query", FindTrackerItemsRequestOptions(queryString, baselineId, page, pageSize, operationIndex), this.Configuration);
            // GET on the fixed /v3/items/query route; all inputs travel as query parameters
            // because the template has no placeholders.
            return Checked("FindTrackerItems", localVarResponse);
        }

        /// <summary>
        /// FindTrackerItems
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemSearchResult> FindTrackerItemsAsync(string queryString, int? baselineId = default, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Awaits the HttpInfo variant with all four search arguments and the token, keeping
            // only Data.
            return (await FindTrackerItemsWithHttpInfoAsync(queryString, baselineId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// FindTrackerItems
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemSearchResult>> FindTrackerItemsWithHttpInfoAsync(string queryString, int? baselineId = default, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemSearchResult>("/v3/items/query", FindTrackerItemsRequestOptions(queryString, baselineId, page, pageSize, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // The response is typed as TrackerItemSearchResult and checked under the
            // FindTrackerItems name.
            return Checked("FindTrackerItems", localVarResponse);
        }

        /// <summary>
        /// Request options of FindTrackerItems: /v3/items/query
        /// </summary>
        private RequestOptions FindTrackerItemsRequestOptions(string queryString, int? baselineId, int? page, int? pageSize, int operationIndex)
        {
            // The empty content type list reflects that the search is driven entirely by the query
            // string, with no body.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.FindTrackerItems", operationIndex);
            // queryString is not required: if it is null, no queryString parameter is sent and the
            // request carries only whichever of the other filters are set.
            if (queryString != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "queryString", queryString));
            // baselineId is optional and added only when given, so omitting it leaves the search
            // unrestricted by baseline.
            if (baselineId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "baselineId", baselineId));
            // Paging values follow the same null-means-omit rule as the search filters above.
            if (page != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "page", page));
            // With queryString set, page 2 and the rest null, the query holds two parameters,
            // queryString then page, in the order they are added here.
            if (pageSize != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            // Returns options with no path parameters and up to four query parameters.
            return localVarRequestOptions;
        }

        /// <summary>
        /// FindTrackerItemsByCbQL
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemSearchResult FindTrackerItemsByCbQL(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0)
        {
            // Sends a TrackerItemSearchRequest object instead of a query string and returns only
            // Data from FindTrackerItemsByCbQLWithHttpInfo.
            return FindTrackerItemsByCbQLWithHttpInfo(trackerItemSearchRequest, operationIndex).Data;
        }

        /// <summary>
        /// GetChoiceOptions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<ReferenceSearchResult> GetChoiceOptionsWithHttpInfo(int itemId, int fieldId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<ReferenceSearchResult>("/v3/items/{itemId}/fields/{fieldId}/options", GetChoiceOptionsRequestOptions(itemId, fieldId, page, pageSize, operationIndex), this.Configuration);
            // GET on the options route, which needs both itemId and fieldId placeholders filled by
            // the builder below.
            return Checked("GetChoiceOptions", localVarResponse);
        }

        /// <summary>
        /// GetChoiceOptions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<ReferenceSearchResult> GetChoiceOptionsAsync(int itemId, int fieldId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Async entry: forwards both ids, the paging values and the token, then returns the
            // ReferenceSearchResult body.
            return (await GetChoiceOptionsWithHttpInfoAsync(itemId, fieldId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetChoiceOptions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ReferenceSearchResult>> GetChoiceOptionsWithHttpInfoAsync(int itemId, int fieldId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<ReferenceSearchResult>("/v3/items/{itemId}/fields/{fieldId}/options", GetChoiceOptionsRequestOptions(itemId, fieldId, page, pageSize, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Same template and builder as the synchronous variant; Checked gets the
            // GetChoiceOptions name.
            return Checked("GetChoiceOptions", localVarResponse);
        }

        /// <summary>
        /// Request options of GetChoiceOptions: /v3/items/{itemId}/fields/{fieldId}/options
        /// </summary>
        private RequestOptions GetChoiceOptionsRequestOptions(int itemId, int fieldId, int? page, int? pageSize, int operationIndex)
        {
            // No body is sent, so no content type is declared.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.GetChoiceOptions", operationIndex);
            // Fills {itemId}; both path entries must be present or the template keeps an unfilled
            // placeholder.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // Fills {fieldId}; the key names match the braces in the template, not the order of
            // the arguments.
            localVarRequestOptions.PathParameters.Add("fieldId", ClientUtils.ParameterToString(fieldId)); // path parameter
            // Page is sent only when set, as in the other paged lookups in this class.
            if (page != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "page", page));
            // pageSize follows the same omit-when-null rule; page 1 with pageSize 25 adds two
            // query parameters.
            if (pageSize != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            // Two path parameters and zero to two query parameters make up the finished request.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetItemAccessibility
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemFieldAccessibilityList GetItemAccessibility(int itemId, int? targetStatusId = default(int?), int operationIndex = 0)
        {
            // Returns the TrackerItemFieldAccessibilityList body; targetStatusId defaults to null
            // and is then not sent.
            return GetItemAccessibilityWithHttpInfo(itemId, targetStatusId, operationIndex).Data;
        }

        /// <summary>
        /// GetItemAccessibility
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemFieldAccessibilityList> GetItemAccessibilityWithHttpInfo(int itemId, int? targetStatusId = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItemFieldAccessibilityList>("/v3/items/{itemId}/fields/accessibility", GetItemAccessibilityRequestOptions(itemId, targetStatusId, operationIndex), this.Configuration);
            // GET on /v3/items/{itemId}/fields/accessibility, checked under the
            // GetItemAccessibility name.
            return Checked("GetItemAccessibility", localVarResponse);
        }

        /// <summary>
        /// GetItemAccessibility
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemFieldAccessibilityList> GetItemAccessibilityAsync(int itemId, int? targetStatusId = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Awaits the HttpInfo variant with the item id, optional target status and token,
            // keeping only Data.
            return (await GetItemAccessibilityWithHttpInfoAsync(itemId, targetStatusId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetItemAccessibility
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemFieldAccessibilityList>> GetItemAccessibilityWithHttpInfoAsync(int itemId, int? targetStatusId = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemFieldAccessibilityList>("/v3/items/{itemId}/fields/accessibility", GetItemAccessibilityRequestOptions(itemId, targetStatusId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Shares its builder with the sync form, so both send the same path and optional
            // status parameter.
            return Checked("GetItemAccessibility", localVarResponse);
        }

        /// <summary>
        /// Request options of GetItemAccessibility: /v3/items/{itemId}/fields/accessibility
        /// </summary>
        private RequestOptions GetItemAccessibilityRequestOptions(int itemId, int? targetStatusId, int operationIndex)
        {
            // No request body, hence the empty content type list.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.GetItemAccessibility", operationIndex);
            // The item id fills the {itemId} placeholder and is always present.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // targetStatusId is added only when given; with it null the request asks about the
            // item without naming a target status.
            if (targetStatusId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "targetStatusId", targetStatusId));
            // Returns one path parameter plus at most one query parameter.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItem GetTrackerItem(int itemId, int? Version = default(int?), int? baselineId = default(int?), int operationIndex = 0)
        {
            // Returns the TrackerItem body; Version and baselineId default to null and are omitted
            // in that case.
            return GetTrackerItemWithHttpInfo(itemId, Version, baselineId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItem> GetTrackerItemWithHttpInfo(int itemId, int? Version = default(int?), int? baselineId = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItem>("/v3/items/{itemId}", GetTrackerItemRequestOptions(itemId, Version, baselineId, operationIndex), this.Configuration);
            // GET on the single-item route /v3/items/{itemId}.
            return Checked("GetTrackerItem", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItem> GetTrackerItemAsync(int itemId, int? Version = default, int? baselineId = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Async entry forwarding Version, baselineId and the token; returns only the
            // deserialized TrackerItem.
            return (await GetTrackerItemWithHttpInfoAsync(itemId, Version, baselineId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> GetTrackerItemWithHttpInfoAsync(int itemId, int? Version = default, int? baselineId = default, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItem>("/v3/items/{itemId}", GetTrackerItemRequestOptions(itemId, Version, baselineId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Checked under the GetTrackerItem name, using the same builder as the synchronous
            // call.
            return Checked("GetTrackerItem", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItem: /v3/items/{itemId}
        /// </summary>
        private RequestOptions GetTrackerItemRequestOptions(int itemId, int? Version, int? baselineId, int operationIndex)
        {
            // No body, so the content type list is empty.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.GetTrackerItem", operationIndex);
            // itemId fills the only placeholder in the template.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // The query key is the literal text Version, with a capital V, exactly as written; it
            // is added only when Version has a value.
            if (Version != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "Version", Version));
            // baselineId is independent of Version: either, both or neither may be sent, e.g.
            // Version 4 with baselineId null adds only the Version key.
            if (baselineId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "baselineId", baselineId));
            // Returns the options with one path parameter and zero to two query parameters.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemField GetTrackerItemFields(int itemId, int operationIndex = 0)
        {
            // Returns the TrackerItemField body for the given item; there are no optional inputs
            // beyond operationIndex.
            return GetTrackerItemFieldsWithHttpInfo(itemId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemField> GetTrackerItemFieldsWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItemField>("/v3/items/{itemId}/fields", GetTrackerItemFieldsRequestOptions(itemId, operationIndex), this.Configuration);
            // GET on /v3/items/{itemId}/fields, checked under the GetTrackerItemFields name.
            return Checked("GetTrackerItemFields", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemField> GetTrackerItemFieldsAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Awaits the HttpInfo variant and returns Data; cancellation reaches the request
            // through the forwarded token.
            return (await GetTrackerItemFieldsWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemField>> GetTrackerItemFieldsWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemField>("/v3/items/{itemId}/fields", GetTrackerItemFieldsRequestOptions(itemId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Uses the same builder as the synchronous form, so the path is filled the same way.
            return Checked("GetTrackerItemFields", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemFields: /v3/items/{itemId}/fields
        /// </summary>
        private RequestOptions GetTrackerItemFieldsRequestOptions(int itemId, int operationIndex)
        {
            // No body and no query parameters, so the options carry an empty content type list.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.GetTrackerItemFields", operationIndex);
            // The item id is the only input sent; it fills {itemId} in the fields route.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // The returned options hold just this one path parameter.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemHistory GetTrackerItemHistory(int itemId, int operationIndex = 0)
        {
            // Returns the TrackerItemHistory body; the status and headers of the HttpInfo response
            // are dropped.
            return GetTrackerItemHistoryWithHttpInfo(itemId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<TrackerItemHistory> GetTrackerItemHistoryWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItemHistory>("/v3/items/{itemId}/history", GetTrackerItemHistoryRequestOptions(itemId, operationIndex), this.Configuration);
            // GET on /v3/items/{itemId}/history, checked under the GetTrackerItemHistory name.
            return Checked("GetTrackerItemHistory", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<TrackerItemHistory> GetTrackerItemHistoryAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Async entry: awaits the HttpInfo variant with the token and returns Data.
            return (await GetTrackerItemHistoryWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemHistory>> GetTrackerItemHistoryWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemHistory>("/v3/items/{itemId}/history", GetTrackerItemHistoryRequestOptions(itemId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Shares its builder with the synchronous history call.
            return Checked("GetTrackerItemHistory", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemHistory: /v3/items/{itemId}/history
        /// </summary>
        private RequestOptions GetTrackerItemHistoryRequestOptions(int itemId, int operationIndex)
        {
            // No body is sent, so no content type is declared.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.GetTrackerItemHistory", operationIndex);
            // The history request is addressed only by item id; no paging or filter values are
            // added.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // Returns options containing only the {itemId} path parameter.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemReviews
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<TrackerItemReview> GetTrackerItemReviews(int itemId, int operationIndex = 0)
        {
            // Returns the reviews as a List<TrackerItemReview>, unwrapped from the HttpInfo
            // response.
            return GetTrackerItemReviewsWithHttpInfo(itemId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemReviews
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<List<TrackerItemReview>> GetTrackerItemReviewsWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<TrackerItemReview>>("/v3/items/{itemId}/reviews", GetTrackerItemReviewsRequestOptions(itemId, operationIndex), this.Configuration);
            // The response is deserialized directly into a list type rather than a wrapping result
            // object, unlike the paged searches above.
            return Checked("GetTrackerItemReviews", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemReviews
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<TrackerItemReview>> GetTrackerItemReviewsAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Awaits the HttpInfo variant and returns the list held in Data.
            return (await GetTrackerItemReviewsWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemReviews
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerItemReview>>> GetTrackerItemReviewsWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<TrackerItemReview>>("/v3/items/{itemId}/reviews", GetTrackerItemReviewsRequestOptions(itemId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Same route and builder as the synchronous reviews call, checked under the
            // GetTrackerItemReviews name.
            return Checked("GetTrackerItemReviews", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemReviews: /v3/items/{itemId}/reviews
        /// </summary>
        private RequestOptions GetTrackerItemReviewsRequestOptions(int itemId, int operationIndex)
        {
            // No body, hence the empty content type list.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.GetTrackerItemReviews", operationIndex);
            // The item id fills {itemId} in /v3/items/{itemId}/reviews.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // Returns options with one path parameter and no query parameters.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<WorkflowTransition> GetTrackerItemTransitions(int itemId, int operationIndex = 0)
        {
            // Returns the item's transitions as a List<WorkflowTransition> taken from Data.
            return GetTrackerItemTransitionsWithHttpInfo(itemId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<List<WorkflowTransition>> GetTrackerItemTransitionsWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<WorkflowTransition>>("/v3/items/{itemId}/transitions", GetTrackerItemTransitionsRequestOptions(itemId, operationIndex), this.Configuration);
            // GET on /v3/items/{itemId}/transitions; the body is deserialized straight into a
            // list.
            return Checked("GetTrackerItemTransitions", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<WorkflowTransition>> GetTrackerItemTransitionsAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // Async entry that forwards the token and returns the list from Data.
            return (await GetTrackerItemTransitionsWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<WorkflowTransition>>> GetTrackerItemTransitionsWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<WorkflowTransition>>("/v3/items/{itemId}/transitions", GetTrackerItemTransitionsRequestOptions(itemId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Checked under the GetTrackerItemTransitions name, using the same builder as the sync
            // form.
            return Checked("GetTrackerItemTransitions", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemTransitions: /v3/items/{itemId}/transitions
        /// </summary>
        private RequestOptions GetTrackerItemTransitionsRequestOptions(int itemId, int operationIndex)
        {
            // No body is sent, so the content type list is empty.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemApi.GetTrackerItemTransitions", operationIndex);
            // itemId is the only request input and fills the {itemId} placeholder.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // Returns options holding just the one path parameter.
            return localVarRequestOptions;
        }

        /// <summary>
        /// LockTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public void LockTrackerItem(int itemId, LockRequest lockRequest, int operationIndex = 0)
        {
            // The response from LockTrackerItemWithHttpInfo is discarded, so a caller learns of a
            // problem only if that call throws.
            LockTrackerItemWithHttpInfo(itemId, lockRequest, operationIndex);
        }
    }
}
