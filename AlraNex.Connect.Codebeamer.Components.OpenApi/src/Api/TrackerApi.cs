using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITrackerApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Delete a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns></returns>
        void DeleteTracker(int trackerId, int operationIndex = 0);

        /// <summary>
        /// Delete a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object> DeleteTrackerWithHttpInfo(int trackerId, int operationIndex = 0);
        /// <summary>
        /// Get the information about the specified option by the object ids.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="fieldId">ID of the choice option field.</param>
        /// <param name="optionId">ID of the option.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ChoiceOptionReference</returns>
        ChoiceOptionReference GetChoiceOption(int trackerId, int fieldId, int optionId, int operationIndex = 0);

        /// <summary>
        /// Get the information about the specified option by the object ids.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="fieldId">ID of the choice option field.</param>
        /// <param name="optionId">ID of the option.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ChoiceOptionReference</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ChoiceOptionReference> GetChoiceOptionWithHttpInfo(int trackerId, int fieldId, int optionId, int operationIndex = 0);
        /// <summary>
        /// Get all the items in the tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="page">Page number to be fetched if the result spans more than one page. (optional)</param>
        /// <param name="pageSize">The maximum number of results to be fetched. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItemReferenceSearchResult</returns>
        TrackerItemReferenceSearchResult GetItemsByTracker(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

        /// <summary>
        /// Get all the items in the tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="page">Page number to be fetched if the result spans more than one page. (optional)</param>
        /// <param name="pageSize">The maximum number of results to be fetched. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItemReferenceSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult> GetItemsByTrackerWithHttpInfo(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
        /// <summary>
        /// Get information about an individual tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Tracker</returns>
        Tracker GetTracker(int trackerId, int operationIndex = 0);

        /// <summary>
        /// Get information about an individual tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Tracker</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Tracker> GetTrackerWithHttpInfo(int trackerId, int operationIndex = 0);
        /// <summary>
        /// Get configuration information about tracker baselines.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ReferenceSearchResult</returns>
        ReferenceSearchResult GetTrackerBaselines(int trackerId, int operationIndex = 0);

        /// <summary>
        /// Get configuration information about tracker baselines.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ReferenceSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ReferenceSearchResult> GetTrackerBaselinesWithHttpInfo(int trackerId, int operationIndex = 0);
        /// <summary>
        /// Get the configuration of a tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerConfiguration</returns>
        TrackerConfiguration GetTrackerConfiguration(int trackerId, int operationIndex = 0);

        /// <summary>
        /// Get the configuration of a tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerConfiguration</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerConfiguration> GetTrackerConfigurationWithHttpInfo(int trackerId, int operationIndex = 0);
        /// <summary>
        /// Get the details of the given field
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fieldId">ID of the tracker field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>AbstractField</returns>
        AbstractField GetTrackerField(int trackerId, int fieldId, int operationIndex = 0);

        /// <summary>
        /// Get the details of the given field
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fieldId">ID of the tracker field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of AbstractField</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AbstractField> GetTrackerFieldWithHttpInfo(int trackerId, int fieldId, int operationIndex = 0);
        /// <summary>
        /// Get the permissions on this field for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="fieldId">The id of the field</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerFieldStatusPermissions&gt;</returns>
        List<TrackerFieldStatusPermissions> GetTrackerFieldPermissions(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0);

        /// <summary>
        /// Get the permissions on this field for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="fieldId">The id of the field</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerFieldStatusPermissions&gt;</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerFieldStatusPermissions>> GetTrackerFieldPermissionsWithHttpInfo(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0);
        /// <summary>
        /// Get the fields of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;FieldReference&gt;</returns>
        List<FieldReference> GetTrackerFields(int trackerId, int operationIndex = 0);

        /// <summary>
        /// Get the fields of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;FieldReference&gt;</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<FieldReference>> GetTrackerFieldsWithHttpInfo(int trackerId, int operationIndex = 0);
        /// <summary>
        /// Get the permissions on all fields for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerFieldsStatusPermissions</returns>
        TrackerFieldsStatusPermissions GetTrackerFieldsPermissions(int trackerId, int? statusId = default(int?), int operationIndex = 0);

        /// <summary>
        /// Get the permissions on all fields for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerFieldsStatusPermissions</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerFieldsStatusPermissions> GetTrackerFieldsPermissionsWithHttpInfo(int trackerId, int? statusId = default(int?), int operationIndex = 0);
        /// <summary>
        /// Get the tracker items organized in an expandable tree. The items are listed unexpanded (only the root). The root does not count as result and no search query is possible.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="parentItemId">The parentItemId allows to specify another item as the root of the outline tree (optional)</param>
        /// <param name="resultDepthFilter">How many levels to unfold on query. If omitted, the result defaults to 1, which means it lists children of the root, but not their grandchildren. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>OutlineItemSearchResult</returns>
        OutlineItemSearchResult GetTrackerOutline(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0);

        /// <summary>
        /// Get the tracker items organized in an expandable tree. The items are listed unexpanded (only the root). The root does not count as result and no search query is possible.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="parentItemId">The parentItemId allows to specify another item as the root of the outline tree (optional)</param>
        /// <param name="resultDepthFilter">How many levels to unfold on query. If omitted, the result defaults to 1, which means it lists children of the root, but not their grandchildren. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of OutlineItemSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<OutlineItemSearchResult> GetTrackerOutlineWithHttpInfo(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0);
        /// <summary>
        /// Get the tracker schema.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;AbstractField&gt;</returns>
        List<AbstractField> GetTrackerSchema(int trackerId, int operationIndex = 0);

        /// <summary>
        /// Get the tracker schema.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;AbstractField&gt;</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AbstractField>> GetTrackerSchemaWithHttpInfo(int trackerId, int operationIndex = 0);
        /// <summary>
        /// Get the tracker available status transitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fromStatusId">The starting status (if omitted, fetch all) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;WorkflowTransition&gt;</returns>
        List<WorkflowTransition> GetTrackerTransitions(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0);

        /// <summary>
        /// Get the tracker available status transitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fromStatusId">The starting status (if omitted, fetch all) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;WorkflowTransition&gt;</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<WorkflowTransition>> GetTrackerTransitionsWithHttpInfo(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0);
        /// <summary>
        /// Get the tracker type of a particular tracker class or one of its direct subclasses.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerTypeId">ID of the tracker type</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerType</returns>
        TrackerType GetTrackerType(int trackerTypeId, int operationIndex = 0);

        /// <summary>
        /// Get the tracker type of a particular tracker class or one of its direct subclasses.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerTypeId">ID of the tracker type</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerType</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerType> GetTrackerTypeWithHttpInfo(int trackerTypeId, int operationIndex = 0);
        /// <summary>
        /// Get the visible tracker types in the system.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="outline">Comma separated list of id&#39;s of tracker types used as root of the tree.(Fetches &lt;b&gt;all&lt;/b&gt; subclasses if present) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerTypeReference&gt;</returns>
        List<TrackerTypeReference> GetTrackerTypes(string outline = null, int operationIndex = 0);

        /// <summary>
        /// Get the visible tracker types in the system.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="outline">Comma separated list of id&#39;s of tracker types used as root of the tree.(Fetches &lt;b&gt;all&lt;/b&gt; subclasses if present) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerTypeReference&gt;</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerTypeReference>> GetTrackerTypesWithHttpInfo(string outline = null, int operationIndex = 0);
        /// <summary>
        /// Define a tracker using this creation operation.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerConfiguration">Tracker configuration</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerConfiguration</returns>
        TrackerConfiguration PostTrackerConfiguration(TrackerConfiguration trackerConfiguration, int operationIndex = 0);

        /// <summary>
        /// Define a tracker using this creation operation.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerConfiguration">Tracker configuration</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerConfiguration</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerConfiguration> PostTrackerConfigurationWithHttpInfo(TrackerConfiguration trackerConfiguration, int operationIndex = 0);
        /// <summary>
        /// Update a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="tracker"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Tracker</returns>
        Tracker UpdateTracker(int trackerId, Tracker tracker, int operationIndex = 0);

        /// <summary>
        /// Update a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="tracker"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Tracker</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Tracker> UpdateTrackerWithHttpInfo(int trackerId, Tracker tracker, int operationIndex = 0);
        /// <summary>
        /// Update a tracker icon by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="icon">The whole file in binary format</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns></returns>
        void UpdateTrackerIcon(int trackerId, System.IO.Stream icon, int operationIndex = 0);

        /// <summary>
        /// Update a tracker icon by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="icon">The whole file in binary format</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object> UpdateTrackerIconWithHttpInfo(int trackerId, System.IO.Stream icon, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITrackerApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Delete a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteTrackerAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Delete a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> DeleteTrackerWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the information about the specified option by the object ids.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="fieldId">ID of the choice option field.</param>
        /// <param name="optionId">ID of the option.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ChoiceOptionReference</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ChoiceOptionReference> GetChoiceOptionAsync(int trackerId, int fieldId, int optionId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the information about the specified option by the object ids.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="fieldId">ID of the choice option field.</param>
        /// <param name="optionId">ID of the option.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ChoiceOptionReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ChoiceOptionReference>> GetChoiceOptionWithHttpInfoAsync(int trackerId, int fieldId, int optionId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get all the items in the tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="page">Page number to be fetched if the result spans more than one page. (optional)</param>
        /// <param name="pageSize">The maximum number of results to be fetched. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItemReferenceSearchResult</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemReferenceSearchResult> GetItemsByTrackerAsync(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get all the items in the tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker.</param>
        /// <param name="page">Page number to be fetched if the result spans more than one page. (optional)</param>
        /// <param name="pageSize">The maximum number of results to be fetched. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItemReferenceSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemReferenceSearchResult>> GetItemsByTrackerWithHttpInfoAsync(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get information about an individual tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Tracker</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker> GetTrackerAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get information about an individual tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Tracker)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker>> GetTrackerWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get configuration information about tracker baselines.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ReferenceSearchResult</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ReferenceSearchResult> GetTrackerBaselinesAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get configuration information about tracker baselines.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ReferenceSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ReferenceSearchResult>> GetTrackerBaselinesWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the configuration of a tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerConfiguration</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration> GetTrackerConfigurationAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the configuration of a tracker.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerConfiguration)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration>> GetTrackerConfigurationWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the details of the given field
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fieldId">ID of the tracker field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AbstractField</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField> GetTrackerFieldAsync(int trackerId, int fieldId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the details of the given field
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fieldId">ID of the tracker field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AbstractField)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField>> GetTrackerFieldWithHttpInfoAsync(int trackerId, int fieldId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the permissions on this field for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="fieldId">The id of the field</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerFieldStatusPermissions&gt;</returns>
        System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldStatusPermissions>> GetTrackerFieldPermissionsAsync(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the permissions on this field for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="fieldId">The id of the field</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerFieldStatusPermissions&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldStatusPermissions>>> GetTrackerFieldPermissionsWithHttpInfoAsync(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the fields of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;FieldReference&gt;</returns>
        System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.FieldReference>> GetTrackerFieldsAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the fields of tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;FieldReference&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.FieldReference>>> GetTrackerFieldsWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the permissions on all fields for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerFieldsStatusPermissions</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldsStatusPermissions> GetTrackerFieldsPermissionsAsync(int trackerId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the permissions on all fields for different workflow statuses. These should mirror the restrictions that can be adjusted when editing a field. That, and many restrictions are applied for a specific status only.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">The id of the tracker</param>
        /// <param name="statusId">A specific status id to query. If omitted, the answer describes every status in the related tracker&#39;s workflow. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerFieldsStatusPermissions)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldsStatusPermissions>> GetTrackerFieldsPermissionsWithHttpInfoAsync(int trackerId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the tracker items organized in an expandable tree. The items are listed unexpanded (only the root). The root does not count as result and no search query is possible.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="parentItemId">The parentItemId allows to specify another item as the root of the outline tree (optional)</param>
        /// <param name="resultDepthFilter">How many levels to unfold on query. If omitted, the result defaults to 1, which means it lists children of the root, but not their grandchildren. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of OutlineItemSearchResult</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.OutlineItemSearchResult> GetTrackerOutlineAsync(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the tracker items organized in an expandable tree. The items are listed unexpanded (only the root). The root does not count as result and no search query is possible.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="parentItemId">The parentItemId allows to specify another item as the root of the outline tree (optional)</param>
        /// <param name="resultDepthFilter">How many levels to unfold on query. If omitted, the result defaults to 1, which means it lists children of the root, but not their grandchildren. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (OutlineItemSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.OutlineItemSearchResult>> GetTrackerOutlineWithHttpInfoAsync(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the tracker schema.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;AbstractField&gt;</returns>
        System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField>> GetTrackerSchemaAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the tracker schema.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;AbstractField&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField>>> GetTrackerSchemaWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the tracker available status transitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fromStatusId">The starting status (if omitted, fetch all) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;WorkflowTransition&gt;</returns>
        System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkflowTransition>> GetTrackerTransitionsAsync(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the tracker available status transitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of the tracker</param>
        /// <param name="fromStatusId">The starting status (if omitted, fetch all) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;WorkflowTransition&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkflowTransition>>> GetTrackerTransitionsWithHttpInfoAsync(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the tracker type of a particular tracker class or one of its direct subclasses.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerTypeId">ID of the tracker type</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerType</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerType> GetTrackerTypeAsync(int trackerTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the tracker type of a particular tracker class or one of its direct subclasses.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerTypeId">ID of the tracker type</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerType)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerType>> GetTrackerTypeWithHttpInfoAsync(int trackerTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the visible tracker types in the system.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="outline">Comma separated list of id&#39;s of tracker types used as root of the tree.(Fetches &lt;b&gt;all&lt;/b&gt; subclasses if present) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerTypeReference&gt;</returns>
        System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerTypeReference>> GetTrackerTypesAsync(string outline = null, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Get the visible tracker types in the system.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="outline">Comma separated list of id&#39;s of tracker types used as root of the tree.(Fetches &lt;b&gt;all&lt;/b&gt; subclasses if present) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerTypeReference&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerTypeReference>>> GetTrackerTypesWithHttpInfoAsync(string outline = null, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Define a tracker using this creation operation.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerConfiguration">Tracker configuration</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerConfiguration</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration> PostTrackerConfigurationAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration trackerConfiguration, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Define a tracker using this creation operation.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerConfiguration">Tracker configuration</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerConfiguration)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration>> PostTrackerConfigurationWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration trackerConfiguration, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Update a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="tracker"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Tracker</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker> UpdateTrackerAsync(int trackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Update a tracker by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="tracker"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Tracker)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker>> UpdateTrackerWithHttpInfoAsync(int trackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Update a tracker icon by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="icon">The whole file in binary format</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task UpdateTrackerIconAsync(int trackerId, System.IO.Stream icon, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Update a tracker icon by its id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerId">ID of tracker</param>
        /// <param name="icon">The whole file in binary format</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> UpdateTrackerIconWithHttpInfoAsync(int trackerId, System.IO.Stream icon, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        #endregion Asynchronous Operations
    }
}
