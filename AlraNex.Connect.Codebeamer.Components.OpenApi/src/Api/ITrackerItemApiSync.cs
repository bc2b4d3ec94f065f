using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api;

/// <summary>
/// Represents a synchronous collection of functions to interact with the API endpoints
/// </summary>
public interface ITrackerItemApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
{
    /// <summary>
    /// Add Child To Tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="trackerItemRevision">The fields and custom fields of a tracker item that can be inserted when it is created (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemChildReference</returns>
    TrackerItemChildReference AddChildToTracker(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0);

    /// <summary>
    /// Add Child To Tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="trackerItemRevision">The fields and custom fields of a tracker item that can be inserted when it is created (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemChildReference</returns>
    ApiResponse<TrackerItemChildReference> AddChildToTrackerWithHttpInfo(int trackerId, TrackerItemRevision trackerItemRevision, int operationIndex = 0);
    /// <summary>
    /// Add Child To Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="trackerItemRevision">The fields and custom fields of a tracker item that can be inserted when it is created (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemChildReference</returns>
    TrackerItemChildReference AddChildToTrackerItem(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0);

    /// <summary>
    /// Add Child To Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="trackerItemRevision">The fields and custom fields of a tracker item that can be inserted when it is created (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemChildReference</returns>
    ApiResponse<TrackerItemChildReference> AddChildToTrackerItemWithHttpInfo(int itemId, TrackerItemRevision trackerItemRevision, int operationIndex = 0);
    /// <summary>
    /// Bulk Update Tracker Item Fields.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="updateTrackerItemFieldWithItemId">The id of the tracker item that should be updated and the custom field values that should be set (optional)</param>
    /// <param name="atomic">Specifies whether the operation should be performed atomic. If true, the entire operation is aborted in case of errors. (optional, default to false)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>BulkOperationResponse</returns>
    BulkOperationResponse BulkUpdateTrackerItemFields(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default(bool?), int operationIndex = 0);

    /// <summary>
    /// Bulk Update Tracker Item Fields.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="updateTrackerItemFieldWithItemId">The id of the tracker item that should be updated and the custom field values that should be set (optional)</param>
    /// <param name="atomic">Specifies whether the operation should be performed atomic. If true, the entire operation is aborted in case of errors. (optional, default to false)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of BulkOperationResponse</returns>
    ApiResponse<BulkOperationResponse> BulkUpdateTrackerItemFieldsWithHttpInfo(List<UpdateTrackerItemFieldWithItemId> updateTrackerItemFieldWithItemId, bool? atomic = default(bool?), int operationIndex = 0);
    /// <summary>
    /// Check Lock Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>LockInfo</returns>
    LockInfo CheckTrackerItemLock(int itemId, int operationIndex = 0);

    /// <summary>
    /// Check Lock Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of LockInfo</returns>
    ApiResponse<LockInfo> CheckTrackerItemLockWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// Create Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="trackerItem">Tracker Item JSON (optional)</param>
    /// <param name="parentItemId">If specified, it will be used instead of the body parent id (optional)</param>
    /// <param name="referenceItemId">Id of a reference item in the tracker (optional)</param>
    /// <param name="position">can be used together with the referenceId to determine the order of issues on the same parent level. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItem</returns>
    TrackerItem CreateTrackerItem(int trackerId, TrackerItem trackerItem, int? parentItemId = default(int?), int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0);

    /// <summary>
    /// Create Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="trackerItem">Tracker Item JSON (optional)</param>
    /// <param name="parentItemId">If specified, it will be used instead of the body parent id (optional)</param>
    /// <param name="referenceItemId">Id of a reference item in the tracker (optional)</param>
    /// <param name="position">can be used together with the referenceId to determine the order of issues on the same parent level. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItem</returns>
    ApiResponse<TrackerItem> CreateTrackerItemWithHttpInfo(int trackerId, TrackerItem trackerItem, int? parentItemId = default(int?), int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0);
    /// <summary>
    /// Delete Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItem</returns>
    TrackerItem DeleteTrackerItem(int itemId, int operationIndex = 0);

    /// <summary>
    /// Delete Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItem</returns>
    ApiResponse<TrackerItem> DeleteTrackerItemWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// Find All Children Of Tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">The id of the tracker</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemReferenceSearchResult</returns>
    TrackerItemReferenceSearchResult FindTrackerChildren(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

    /// <summary>
    /// Find All Children Of Tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">The id of the tracker</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemReferenceSearchResult</returns>
    ApiResponse<TrackerItemReferenceSearchResult> FindTrackerChildrenWithHttpInfo(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
    /// <summary>
    /// Find All Children Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemReferenceSearchResult</returns>
    TrackerItemReferenceSearchResult FindTrackerItemChildren(int itemId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

    /// <summary>
    /// Find All Children Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemReferenceSearchResult</returns>
    ApiResponse<TrackerItemReferenceSearchResult> FindTrackerItemChildrenWithHttpInfo(int itemId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
    /// <summary>
    /// Full Text Search Tracker Items.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="queryString">The search query with specified parameters</param>
    /// <param name="baselineId">the starting baseline id of the searching (optional)</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemSearchResult</returns>
    TrackerItemSearchResult FindTrackerItems(string queryString, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

    /// <summary>
    /// Full Text Search Tracker Items.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="queryString">The search query with specified parameters</param>
    /// <param name="baselineId">the starting baseline id of the searching (optional)</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemSearchResult</returns>
    ApiResponse<TrackerItemSearchResult> FindTrackerItemsWithHttpInfo(string queryString, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
    /// <summary>
    /// Query Backlog Items.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemSearchRequest">The search query with specified parameters</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemSearchResult</returns>
    TrackerItemSearchResult FindTrackerItemsByCbQL(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0);

    /// <summary>
    /// Query Backlog Items.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemSearchRequest">The search query with specified parameters</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemSearchResult</returns>
    ApiResponse<TrackerItemSearchResult> FindTrackerItemsByCbQLWithHttpInfo(TrackerItemSearchRequest trackerItemSearchRequest, int operationIndex = 0);
    /// <summary>
    /// Get Relations Of Tracker Item In Baseline.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">The id of the tracker item</param>
    /// <param name="baselineId">The id of the baseline. If not given or 0, the latest baseline of the item&#39;s tracker is used.</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemRelationsResult</returns>
    TrackerItemRelationsResult GetBaselineTrackerItemRelations(int itemId, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

    /// <summary>
    /// Get Relations Of Tracker Item In Baseline.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">The id of the tracker item</param>
    /// <param name="baselineId">The id of the baseline. If not given or 0, the latest baseline of the item&#39;s tracker is used.</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemRelationsResult</returns>
    ApiResponse<TrackerItemRelationsResult> GetBaselineTrackerItemRelationsWithHttpInfo(int itemId, int? baselineId = default(int?), int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
    /// <summary>
    /// Get Relations Of Tracker Items In Baseline.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemsRequest">List of item references and history arguments for which to load relations</param>
    /// <param name="baselineId">The id of the baseline. If not given or 0, the latest baseline of the items’ tracker is used. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>List&lt;TrackerItemRelationsResult&gt;</returns>
    List<TrackerItemRelationsResult> GetBaselineTrackerItemsRelations(TrackerItemsRequest trackerItemsRequest, int? baselineId = default(int?), int operationIndex = 0);

    /// <summary>
    /// Get Relations Of Tracker Items In Baseline.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemsRequest">List of item references and history arguments for which to load relations</param>
    /// <param name="baselineId">The id of the baseline. If not given or 0, the latest baseline of the items’ tracker is used. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of List&lt;TrackerItemRelationsResult&gt;</returns>
    ApiResponse<List<TrackerItemRelationsResult>> GetBaselineTrackerItemsRelationsWithHttpInfo(TrackerItemsRequest trackerItemsRequest, int? baselineId = default(int?), int operationIndex = 0);
    /// <summary>
    /// Provide options for choice field
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">The id of the tracker item</param>
    /// <param name="fieldId">The id of the field</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ReferenceSearchResult</returns>
    ReferenceSearchResult GetChoiceOptions(int itemId, int fieldId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

    /// <summary>
    /// Provide options for choice field
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">The id of the tracker item</param>
    /// <param name="fieldId">The id of the field</param>
    /// <param name="page">Page number (zero-based) of the search result, 0 by default (optional)</param>
    /// <param name="pageSize">The size of search result page, 100 by default (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of ReferenceSearchResult</returns>
    ApiResponse<ReferenceSearchResult> GetChoiceOptionsWithHttpInfo(int itemId, int fieldId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
    /// <summary>
    /// Show Tracker Item Fields With Edit Status
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="targetStatusId">Target status id of the item to evaluate accessibility for (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemFieldAccessibilityList</returns>
    TrackerItemFieldAccessibilityList GetItemAccessibility(int itemId, int? targetStatusId = default(int?), int operationIndex = 0);

    /// <summary>
    /// Show Tracker Item Fields With Edit Status
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="targetStatusId">Target status id of the item to evaluate accessibility for (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemFieldAccessibilityList</returns>
    ApiResponse<TrackerItemFieldAccessibilityList> GetItemAccessibilityWithHttpInfo(int itemId, int? targetStatusId = default(int?), int operationIndex = 0);
    /// <summary>
    /// Get Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="Version">If given, an item version is returned instead of the current version. (optional)</param>
    /// <param name="baselineId">If given, the tracker item is returned in the specified baseline. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItem</returns>
    TrackerItem GetTrackerItem(int itemId, int? Version = default(int?), int? baselineId = default(int?), int operationIndex = 0);

    /// <summary>
    /// Get Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="Version">If given, an item version is returned instead of the current version. (optional)</param>
    /// <param name="baselineId">If given, the tracker item is returned in the specified baseline. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItem</returns>
    ApiResponse<TrackerItem> GetTrackerItemWithHttpInfo(int itemId, int? Version = default(int?), int? baselineId = default(int?), int operationIndex = 0);
    /// <summary>
    /// Get All Fields And Custom Fields Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemField</returns>
    TrackerItemField GetTrackerItemFields(int itemId, int operationIndex = 0);

    /// <summary>
    /// Get All Fields And Custom Fields Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemField</returns>
    ApiResponse<TrackerItemField> GetTrackerItemFieldsWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// Get Tracker Item History.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemHistory</returns>
    TrackerItemHistory GetTrackerItemHistory(int itemId, int operationIndex = 0);

    /// <summary>
    /// Get Tracker Item History.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemHistory</returns>
    ApiResponse<TrackerItemHistory> GetTrackerItemHistoryWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// Get Reviews Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>List&lt;TrackerItemReview&gt;</returns>
    List<TrackerItemReview> GetTrackerItemReviews(int itemId, int operationIndex = 0);

    /// <summary>
    /// Get Reviews Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of List&lt;TrackerItemReview&gt;</returns>
    ApiResponse<List<TrackerItemReview>> GetTrackerItemReviewsWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// All Available Transitions For Tracker Items.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>List&lt;WorkflowTransition&gt;</returns>
    List<WorkflowTransition> GetTrackerItemTransitions(int itemId, int operationIndex = 0);

    /// <summary>
    /// All Available Transitions For Tracker Items.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of List&lt;WorkflowTransition&gt;</returns>
    ApiResponse<List<WorkflowTransition>> GetTrackerItemTransitionsWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// Lock Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="lockRequest"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    void LockTrackerItem(int itemId, LockRequest lockRequest, int operationIndex = 0);

    /// <summary>
    /// Lock Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="lockRequest"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of Object(void)</returns>
    ApiResponse<object> LockTrackerItemWithHttpInfo(int itemId, LockRequest lockRequest, int operationIndex = 0);
    /// <summary>
    /// Update Children Of Tracker Partially.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="trackerItemChildReference">The children to update</param>
    /// <param name="mode">Mode for updating children (patch, insert or replace) (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemChildReference</returns>
    TrackerItemChildReference PatchChildrenOfTracker(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = default(string), int operationIndex = 0);

    /// <summary>
    /// Update Children Of Tracker Partially.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="trackerItemChildReference">The children to update</param>
    /// <param name="mode">Mode for updating children (patch, insert or replace) (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemChildReference</returns>
    ApiResponse<TrackerItemChildReference> PatchChildrenOfTrackerWithHttpInfo(int trackerId, TrackerItemChildReference trackerItemChildReference, string mode = default(string), int operationIndex = 0);
    /// <summary>
    /// Update Children Of Tracker Item Partially.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="mode"></param>
    /// <param name="trackerItemChildReference">The children to update</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemChildReference</returns>
    TrackerItemChildReference PatchChildrenOfTrackerItem(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0);

    /// <summary>
    /// Update Children Of Tracker Item Partially.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="mode"></param>
    /// <param name="trackerItemChildReference">The children to update</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemChildReference</returns>
    ApiResponse<TrackerItemChildReference> PatchChildrenOfTrackerItemWithHttpInfo(int itemId, string mode, TrackerItemChildReference trackerItemChildReference, int operationIndex = 0);
    /// <summary>
    /// Replace All Children Of Tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="updateTrackerItemChildrenRequest">The children to be inserted</param>
    /// <param name="resultPageSize"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemReferenceSearchResult</returns>
    TrackerItemReferenceSearchResult ReplaceChildrenOfTracker(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default(int?), int operationIndex = 0);

    /// <summary>
    /// Replace All Children Of Tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">Tracker ID</param>
    /// <param name="updateTrackerItemChildrenRequest">The children to be inserted</param>
    /// <param name="resultPageSize"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemReferenceSearchResult</returns>
    ApiResponse<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerWithHttpInfo(int trackerId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default(int?), int operationIndex = 0);
    /// <summary>
    /// Replace All Children Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="updateTrackerItemChildrenRequest">The children to be inserted</param>
    /// <param name="resultPageSize"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemReferenceSearchResult</returns>
    TrackerItemReferenceSearchResult ReplaceChildrenOfTrackerItem(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default(int?), int operationIndex = 0);

    /// <summary>
    /// Replace All Children Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="updateTrackerItemChildrenRequest">The children to be inserted</param>
    /// <param name="resultPageSize"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemReferenceSearchResult</returns>
    ApiResponse<TrackerItemReferenceSearchResult> ReplaceChildrenOfTrackerItemWithHttpInfo(int itemId, UpdateTrackerItemChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = default(int?), int operationIndex = 0);
    /// <summary>
    /// Unlock Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    void UnlockTrackerItem(int itemId, int operationIndex = 0);

    /// <summary>
    /// Unlock Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of Object(void)</returns>
    ApiResponse<object> UnlockTrackerItemWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// Update All Custom Fields
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="updateTrackerItemField">Custom fields of the tracker item to be updated (optional)</param>
    /// <param name="quietMode">If true(default), no error is reported in case some updates are rejected on the server. If false, item is NOT updated and error is returned to client with supplying a list of the rejected updates. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItem</returns>
    TrackerItem UpdateCustomFieldTrackerItem(int itemId, UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default(bool?), int operationIndex = 0);

    /// <summary>
    /// Update All Custom Fields
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="updateTrackerItemField">Custom fields of the tracker item to be updated (optional)</param>
    /// <param name="quietMode">If true(default), no error is reported in case some updates are rejected on the server. If false, item is NOT updated and error is returned to client with supplying a list of the rejected updates. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItem</returns>
    ApiResponse<TrackerItem> UpdateCustomFieldTrackerItemWithHttpInfo(int itemId, UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default(bool?), int operationIndex = 0);
    /// <summary>
    /// Update Specific TableField
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">Tracker Item where the table is located</param>
    /// <param name="tableFieldId">The Field ID of the table to be updated</param>
    /// <param name="updateTrackerItemTableField">The rows of the table field that should be changed. It is not needed to submit the entire table to just submit the changed rows.</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItem</returns>
    TrackerItem UpdateTableFieldTrackerItem(int itemId, int tableFieldId, UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0);

    /// <summary>
    /// Update Specific TableField
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">Tracker Item where the table is located</param>
    /// <param name="tableFieldId">The Field ID of the table to be updated</param>
    /// <param name="updateTrackerItemTableField">The rows of the table field that should be changed. It is not needed to submit the entire table to just submit the changed rows.</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItem</returns>
    ApiResponse<TrackerItem> UpdateTableFieldTrackerItemWithHttpInfo(int itemId, int tableFieldId, UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0);
    /// <summary>
    /// Update Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="trackerItem">Tracker Item JSON (optional)</param>
    /// <param name="referenceItemId">The id of the reference item that will be the predecessor of the updated item after the update</param>
    /// <param name="position">can be used together with the referenceId to determine the order of issues on the same parent level. Allowed values: before (places the item before the referenceItem on the same parent location). (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItem</returns>
    TrackerItem UpdateTrackerItem(int itemId, TrackerItem trackerItem, int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0);

    /// <summary>
    /// Update Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="trackerItem">Tracker Item JSON (optional)</param>
    /// <param name="referenceItemId">The id of the reference item that will be the predecessor of the updated item after the update</param>
    /// <param name="position">can be used together with the referenceId to determine the order of issues on the same parent level. Allowed values: before (places the item before the referenceItem on the same parent location). (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItem</returns>
    ApiResponse<TrackerItem> UpdateTrackerItemWithHttpInfo(int itemId, TrackerItem trackerItem, int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0);
}
