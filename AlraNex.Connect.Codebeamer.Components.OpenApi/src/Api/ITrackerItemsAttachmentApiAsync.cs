using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api;

/// <summary>
/// Represents a collection of functions to interact with the API endpoints
/// </summary>
public interface ITrackerItemsAttachmentApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
{
    #region Asynchronous Operations
    /// <summary>
    /// Remove Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment group. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of Attachment</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> DeleteTrackerItemAttachmentAsync(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Remove Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment group. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (Attachment)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> DeleteTrackerItemAttachmentWithHttpInfoAsync(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Remove Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment groups. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of void</returns>
    System.Threading.Tasks.Task DeleteTrackerItemAttachmentsAsync(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Remove Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment groups. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> DeleteTrackerItemAttachmentsWithHttpInfoAsync(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Get Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of Attachment</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> GetTrackerItemAttachmentAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Get Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (Attachment)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> GetTrackerItemAttachmentWithHttpInfoAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Download Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of System.IO.Stream</returns>
    System.Threading.Tasks.Task<System.IO.Stream> GetTrackerItemAttachmentContentAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Download Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (System.IO.Stream)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.IO.Stream>> GetTrackerItemAttachmentContentWithHttpInfoAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Download Attachments Of Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of System.IO.Stream</returns>
    System.Threading.Tasks.Task<System.IO.Stream> GetTrackerItemAttachmentContentsAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Download Attachments Of Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (System.IO.Stream)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.IO.Stream>> GetTrackerItemAttachmentContentsWithHttpInfoAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// List Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="fileName">Filter attachments with the given file name. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of AttachmentSearchResult</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentSearchResult> GetTrackerItemAttachmentsAsync(int itemId, string fileName = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// List Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="fileName">Filter attachments with the given file name. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (AttachmentSearchResult)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentSearchResult>> GetTrackerItemAttachmentsWithHttpInfoAsync(int itemId, string fileName = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Download Attachments Of Tracker Items
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemAttachmentRequest">Attachment identification parameters</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of System.IO.Stream</returns>
    System.Threading.Tasks.Task<System.IO.Stream> GetTrackerItemsAttachmentContentsAsync(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Download Attachments Of Tracker Items
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemAttachmentRequest">Attachment identification parameters</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (System.IO.Stream)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.IO.Stream>> GetTrackerItemsAttachmentContentsWithHttpInfoAsync(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Update Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="content">Attachment content (optional)</param>
    /// <param name="description">Description to update the attachment (optional)</param>
    /// <param name="descriptionFormat">The format of the description (plain or wiki) (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of Attachment</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> UpdateAttachmentOfTrackerItemAsync(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Update Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="content">Attachment content (optional)</param>
    /// <param name="description">Description to update the attachment (optional)</param>
    /// <param name="descriptionFormat">The format of the description (plain or wiki) (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (Attachment)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> UpdateAttachmentOfTrackerItemWithHttpInfoAsync(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Upload Attachment To Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachments"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of List&lt;Attachment&gt;</returns>
    System.Threading.Tasks.Task<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> UploadTrackerItemAttachmentAsync(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Upload Attachment To Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachments"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (List&lt;Attachment&gt;)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>>> UploadTrackerItemAttachmentWithHttpInfoAsync(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    #endregion Asynchronous Operations
}
