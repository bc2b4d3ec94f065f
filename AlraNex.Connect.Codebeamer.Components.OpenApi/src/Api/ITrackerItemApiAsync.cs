using System;
using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITrackerItemApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Inserts a child item on the top of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker to where child has to be inserted. (Valid value is greater than zero)</param>
        /// <param name="trackerItemRevision">Child item revision.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemChildReference</returns>
        System.Threading.Tasks.Task<TrackerItemChildReference> AddChildToTrackerAsync(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Inserts a child item on the top of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker to where child has to be inserted. (Valid value is greater than zero)</param>
        /// <param name="trackerItemRevision">Child item revision.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemChildReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemChildReference>> AddChildToTrackerWithHttpInfoAsync(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Inserts a child on the item working set
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to where child has to be inserted. (Valid value is greater than zero)</param>
        /// <param name="trackerItemRevision">Child item revision.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemChildReference</returns>
        System.Threading.Tasks.Task<TrackerItemChildReference> AddChildToTrackerItemAsync(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Inserts a child on the item working set
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to where child has to be inserted. (Valid value is greater than zero)</param>
        /// <param name="trackerItemRevision">Child item revision.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemChildReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemChildReference>> AddChildToTrackerItemWithHttpInfoAsync(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Updates a list of fields in multiple tracker items in bulk
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="updateTrackerItemFieldWithItemId">The new values of the fields</param>
        /// <param name="atomic">Flag that indicates whether the update request is atomic, meaning that either all updates should happen or none. If atomic is false (or not defined), a partial update can occur. (optional, default to false)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of BulkOperationResponse</returns>
        System.Threading.Tasks.Task<BulkOperationResponse> BulkUpdateTrackerItemFieldsAsync(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates a list of fields in multiple tracker items in bulk
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="updateTrackerItemFieldWithItemId">The new values of the fields</param>
        /// <param name="atomic">Flag that indicates whether the update request is atomic, meaning that either all updates should happen or none. If atomic is false (or not defined), a partial update can occur. (optional, default to false)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (BulkOperationResponse)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<BulkOperationResponse>> BulkUpdateTrackerItemFieldsWithHttpInfoAsync(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Checks the locking status of the requested tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of LockInfo</returns>
        System.Threading.Tasks.Task<LockInfo> CheckTrackerItemLockAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Checks the locking status of the requested tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (LockInfo)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<LockInfo>> CheckTrackerItemLockWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Adds a new item to the specified tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker to where the item has to be added. (Valid value is greater than zero)</param>
        /// <param name="trackerItem"></param>
        /// <param name="parentItemId">Parent item for the new item. (optional)</param>
        /// <param name="referenceItemId">Reference item used with position to place where the new item should be located. (optional)</param>
        /// <param name="position">Position of the new item. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> CreateTrackerItemAsync(int trackerId, TrackerItem trackerItem, int? parentItemId = default, int? referenceItemId = default, string position = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Adds a new item to the specified tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker to where the item has to be added. (Valid value is greater than zero)</param>
        /// <param name="trackerItem"></param>
        /// <param name="parentItemId">Parent item for the new item. (optional)</param>
        /// <param name="referenceItemId">Reference item used with position to place where the new item should be located. (optional)</param>
        /// <param name="position">Position of the new item. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> CreateTrackerItemWithHttpInfoAsync(int trackerId, TrackerItem trackerItem, int? parentItemId = default, int? referenceItemId = default, string position = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Marks a tracker item as deleted.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be deleted. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> DeleteTrackerItemAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Marks a tracker item as deleted.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be deleted. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> DeleteTrackerItemWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Finds all child items of a particular tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker to query child items for. (Valid value is greater than zero)</param>
        /// <param name="page">Number of the page to be returned from the list of results. (optional)</param>
        /// <param name="pageSize">Number of records to be returned on a page. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemReferenceSearchResult</returns>
        System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> FindTrackerChildrenAsync(int trackerId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Finds all child items of a particular tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker to query child items for. (Valid value is greater than zero)</param>
        /// <param name="page">Number of the page to be returned from the list of results. (optional)</param>
        /// <param name="pageSize">Number of records to be returned on a page. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemReferenceSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult>> FindTrackerChildrenWithHttpInfoAsync(int trackerId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Finds all child items of a particular tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to query child items for. (Valid value is greater than zero)</param>
        /// <param name="page">Number of the page to be returned from the list of results. (optional)</param>
        /// <param name="pageSize">Number of records to be returned on a page. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemReferenceSearchResult</returns>
        System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> FindTrackerItemChildrenAsync(int itemId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Finds all child items of a particular tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to query child items for. (Valid value is greater than zero)</param>
        /// <param name="page">Number of the page to be returned from the list of results. (optional)</param>
        /// <param name="pageSize">Number of records to be returned on a page. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemReferenceSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult>> FindTrackerItemChildrenWithHttpInfoAsync(int itemId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Searches for any tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="queryString">Query elements of CB_QL language.</param>
        /// <param name="baselineId">Id of the baseline to be used to retrieve tracker items. (optional)</param>
        /// <param name="page">Number of the page to be returned from the list of results. (optional)</param>
        /// <param name="pageSize">Number of records to be returned on a page. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemSearchResult</returns>
        System.Threading.Tasks.Task<TrackerItemSearchResult> FindTrackerItemsAsync(string queryString, int? baselineId = default, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Searches for any tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="queryString">Query elements of CB_QL language.</param>
        /// <param name="baselineId">Id of the baseline to be used to retrieve tracker items. (optional)</param>
        /// <param name="page">Number of the page to be returned from the list of results. (optional)</param>
        /// <param name="pageSize">Number of records to be returned on a page. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemSearchResult>> FindTrackerItemsWithHttpInfoAsync(string queryString, int? baselineId = default, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Searches for any tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemSearchRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemSearchResult</returns>
        System.Threading.Tasks.Task<TrackerItemSearchResult> FindTrackerItemsByCbQLAsync(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Searches for any tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemSearchRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemSearchResult>> FindTrackerItemsByCbQLWithHttpInfoAsync(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Finds all relations of a single Tracker Item. The direction of the relations (incoming, outgoing or both) can also be specified via criteria parameter.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="baselineId"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageSize"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemRelationsResult</returns>
        System.Threading.Tasks.Task<TrackerItemRelationsResult> GetBaselineTrackerItemRelationsAsync(int itemId, int? baselineId = default, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Finds all relations of a single Tracker Item. The direction of the relations (incoming, outgoing or both) can also be specified via criteria parameter.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="baselineId"> (optional)</param>
        /// <param name="page"> (optional)</param>
        /// <param name="pageSize"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemRelationsResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemRelationsResult>> GetBaselineTrackerItemRelationsWithHttpInfoAsync(int itemId, int? baselineId = default, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Finds all relations of the set of Tracker Items. Inside TrackerItemsRequest you can specify the list of item IDs as well as the relation name and the direction of the relations (incoming, outgoing or both) optionally.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerItemRelationsResult&gt;</returns>
        System.Threading.Tasks.Task<List<TrackerItemRelationsResult>> GetBaselineTrackerItemsRelationsAsync(TrackerItemsRequest trackerItemsRequest, int? baselineId = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Finds all relations of the set of Tracker Items. Inside TrackerItemsRequest you can specify the list of item IDs as well as the relation name and the direction of the relations (incoming, outgoing or both) optionally.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerItemRelationsResult&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerItemRelationsResult>>> GetBaselineTrackerItemsRelationsWithHttpInfoAsync(TrackerItemsRequest trackerItemsRequest, int? baselineId = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Lists the available options for session dependent choice list fields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="fieldId">Id of the session dependent field (Valid value is greater than zero)</param>
        /// <param name="page">Defines the current page of the paginated list. Values must be between 1 and Integer.MAX_VALUE. (optional)</param>
        /// <param name="pageSize">Defines the number of items on each page. Values must be between 1 and Integer.MAX_VALUE. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ReferenceSearchResult</returns>
        System.Threading.Tasks.Task<ReferenceSearchResult> GetChoiceOptionsAsync(int itemId, int fieldId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Lists the available options for session dependent choice list fields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="fieldId">Id of the session dependent field (Valid value is greater than zero)</param>
        /// <param name="page">Defines the current page of the paginated list. Values must be between 1 and Integer.MAX_VALUE. (optional)</param>
        /// <param name="pageSize">Defines the number of items on each page. Values must be between 1 and Integer.MAX_VALUE. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ReferenceSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ReferenceSearchResult>> GetChoiceOptionsWithHttpInfoAsync(int itemId, int fieldId, int? page = default, int? pageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Computes the editablity of tracker item fields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="targetStatusId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemFieldAccessibilityList</returns>
        System.Threading.Tasks.Task<TrackerItemFieldAccessibilityList> GetItemAccessibilityAsync(int itemId, int? targetStatusId = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Computes the editablity of tracker item fields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="targetStatusId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemFieldAccessibilityList)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemFieldAccessibilityList>> GetItemAccessibilityWithHttpInfoAsync(int itemId, int? targetStatusId = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Gets a tracker item by id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="Version">Version of the tracker. If not provided, the latest version will be returned. (optional)</param>
        /// <param name="baselineId">Baseline id of the tracker. If not provided, the latest baseline will be returned. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> GetTrackerItemAsync(int itemId, int? Version = default, int? baselineId = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a tracker item by id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="Version">Version of the tracker. If not provided, the latest version will be returned. (optional)</param>
        /// <param name="baselineId">Baseline id of the tracker. If not provided, the latest baseline will be returned. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> GetTrackerItemWithHttpInfoAsync(int itemId, int? Version = default, int? baselineId = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Compute all editable fields of the given tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to compute editable fields for. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemField</returns>
        System.Threading.Tasks.Task<TrackerItemField> GetTrackerItemFieldsAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Compute all editable fields of the given tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to compute editable fields for. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemField)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemField>> GetTrackerItemFieldsWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Gets a list of revisions (TrackerItem revision summary) based on [artifact auditing](https://codebeamer.com/cb/wiki/4555539). If auditing is not turned on for the tracker or it&#39;s changes, an empty list is returned. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemHistory</returns>
        System.Threading.Tasks.Task<TrackerItemHistory> GetTrackerItemHistoryAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a list of revisions (TrackerItem revision summary) based on [artifact auditing](https://codebeamer.com/cb/wiki/4555539). If auditing is not turned on for the tracker or it&#39;s changes, an empty list is returned. 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemHistory)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemHistory>> GetTrackerItemHistoryWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Returns a list of review objects belonging to a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerItemReview&gt;</returns>
        System.Threading.Tasks.Task<List<TrackerItemReview>> GetTrackerItemReviewsAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a list of review objects belonging to a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerItemReview&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerItemReview>>> GetTrackerItemReviewsWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Gets allowed transitions for tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to query transitions of. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;WorkflowTransition&gt;</returns>
        System.Threading.Tasks.Task<List<WorkflowTransition>> GetTrackerItemTransitionsAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets allowed transitions for tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to query transitions of. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;WorkflowTransition&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<WorkflowTransition>>> GetTrackerItemTransitionsWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Locks a single tracker item for exclusive editing.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="lockRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task LockTrackerItemAsync(int itemId, LockRequest lockRequest, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Locks a single tracker item for exclusive editing.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="lockRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> LockTrackerItemWithHttpInfoAsync(int itemId, LockRequest lockRequest, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Updates the root item list of the tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker whose root children to be updated. (Valid value is greater than zero)</param>
        /// <param name="trackerItemChildReference"></param>
        /// <param name="mode">Behaviour of the replace state of the children.
        ///
        /// Possible values are:  
        /// - __merge (Default)__: When specified child items are added to tracker data by reference. Items are added by given position.
        ///     - Items not specified in the children list are kept in the tracker data.
        ///     - When no position action is specifited in a child reference, the method place the tracker item in the given position. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemChildReference</returns>
        System.Threading.Tasks.Task<TrackerItemChildReference> PatchChildrenOfTrackerAsync(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates the root item list of the tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker whose root children to be updated. (Valid value is greater than zero)</param>
        /// <param name="trackerItemChildReference"></param>
        /// <param name="mode">Behaviour of the replace state of the children.
        ///
        /// Possible values are:  
        /// - __merge (Default)__: When specified child items are added to tracker data by reference. Items are added by given position.
        ///     - Items not specified in the children list are kept in the tracker data.
        ///     - When no position action is specifited in a child reference, the method place the tracker item in the given position. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemChildReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemChildReference>> PatchChildrenOfTrackerWithHttpInfoAsync(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Update a child TrackerItemChildReference helper on an item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="mode">Behaviour of the replace state of the children.
        ///
        /// Possible values are:  
        /// - _merge_: When specified child items are added to parent item data by reference. Items are added by given position.
        /// - _replace_: Any item, which is not specified is removed from the parent item's data. (In future releases only reference items should be removed.)</param>
        /// <param name="trackerItemChildReference"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemChildReference</returns>
        System.Threading.Tasks.Task<TrackerItemChildReference> PatchChildrenOfTrackerItemAsync(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Update a child TrackerItemChildReference helper on an item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="mode">Behaviour of the replace state of the children.
        ///
        /// Possible values are:  
        /// - _merge_: When specified child items are added to parent item data by reference. Items are added by given position.
        /// - _replace_: Any item, which is not specified is removed from the parent item's data. (In future releases only reference items should be removed.)</param>
        /// <param name="trackerItemChildReference"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemChildReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemChildReference>> PatchChildrenOfTrackerItemWithHttpInfoAsync(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Recreates the item list of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker whose children to be replaced. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemChildrenRequest"></param>
        /// <param name="resultPageSize">_responseFormat equal to &#x60;exploded&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to 100)  
        /// _responseFormat equal to &#x60;children&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to infinity) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemReferenceSearchResult</returns>
        System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerAsync(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Recreates the item list of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">Id of the tracker whose children to be replaced. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemChildrenRequest"></param>
        /// <param name="resultPageSize">_responseFormat equal to &#x60;exploded&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to 100)  
        /// _responseFormat equal to &#x60;children&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to infinity) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemReferenceSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult>> ReplaceChildrenOfTrackerWithHttpInfoAsync(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Recreates an item working set
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemChildrenRequest"></param>
        /// <param name="resultPageSize">_responseFormat equal to &#x60;exploded&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to 100)  
        /// _responseFormat equal to &#x60;children&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to infinity) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemReferenceSearchResult</returns>
        System.Threading.Tasks.Task<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerItemAsync(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Recreates an item working set
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemChildrenRequest"></param>
        /// <param name="resultPageSize">_responseFormat equal to &#x60;exploded&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to 100)  
        /// _responseFormat equal to &#x60;children&#x60;:
        /// Use this parameter to request the number of items listed on each result response page. (Defaults to infinity) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemReferenceSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult>> ReplaceChildrenOfTrackerItemWithHttpInfoAsync(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Unlocks a locked tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task UnlockTrackerItemAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Unlocks a locked tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item. (Valid value is greater than zero)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> UnlockTrackerItemWithHttpInfoAsync(int itemId, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Updates the custom field data of a tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemField"></param>
        /// <param name="quietMode">If true, other references will not update as well. (optional, default to false)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> UpdateCustomFieldTrackerItemAsync(int itemId, UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates the custom field data of a tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemField"></param>
        /// <param name="quietMode">If true, other references will not update as well. (optional, default to false)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> UpdateCustomFieldTrackerItemWithHttpInfoAsync(int itemId, UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Updates a table field with the specified values
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="tableFieldId">Id of the table field to be updated. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemTableField"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> UpdateTableFieldTrackerItemAsync(int itemId, int tableFieldId, UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates a table field with the specified values
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="tableFieldId">Id of the table field to be updated. (Valid value is greater than zero)</param>
        /// <param name="updateTrackerItemTableField"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> UpdateTableFieldTrackerItemWithHttpInfoAsync(int itemId, int tableFieldId, UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0, CancellationToken cancellationToken = default);
        /// <summary>
        /// Updates the properties of a tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="trackerItem"></param>
        /// <param name="referenceItemId">Tracker item id used with position to place item. (optional)</param>
        /// <param name="position">Position of the tracker item. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> UpdateTrackerItemAsync(int itemId, TrackerItem trackerItem, int? referenceItemId = default, string position = default, int operationIndex = 0, CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates the properties of a tracker item
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">Id of the tracker item to be updated. (Valid value is greater than zero)</param>
        /// <param name="trackerItem"></param>
        /// <param name="referenceItemId">Tracker item id used with position to place item. (optional)</param>
        /// <param name="position">Position of the tracker item. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> UpdateTrackerItemWithHttpInfoAsync(int itemId, TrackerItem trackerItem, int? referenceItemId = default, string position = default, int operationIndex = 0, CancellationToken cancellationToken = default);
    }
}
