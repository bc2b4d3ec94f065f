using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api;

/// <summary>
/// Represents a synchronous collection of functions to interact with the API endpoints
/// </summary>
public interface ITrackerItemsAttachmentApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
{
    /// <summary>
    /// Remove Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment group. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>Attachment</returns>
    Attachment DeleteTrackerItemAttachment(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0);

    /// <summary>
    /// Remove Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment group. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of Attachment</returns>
    ApiResponse<Attachment> DeleteTrackerItemAttachmentWithHttpInfo(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0);
    /// <summary>
    /// Remove Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment groups. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    void DeleteTrackerItemAttachments(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0);

    /// <summary>
    /// Remove Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="deleteAttachmentGroup">Specifies whether to delete the entire attachment groups. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of Object(void)</returns>
    ApiResponse<object> DeleteTrackerItemAttachmentsWithHttpInfo(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0);
    /// <summary>
    /// Get Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>Attachment</returns>
    Attachment GetTrackerItemAttachment(int itemId, int attachmentId, int operationIndex = 0);

    /// <summary>
    /// Get Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of Attachment</returns>
    ApiResponse<Attachment> GetTrackerItemAttachmentWithHttpInfo(int itemId, int attachmentId, int operationIndex = 0);
    /// <summary>
    /// Download Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>System.IO.Stream</returns>
    System.IO.Stream GetTrackerItemAttachmentContent(int itemId, int attachmentId, int operationIndex = 0);

    /// <summary>
    /// Download Specific Attachment Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachmentId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of System.IO.Stream</returns>
    ApiResponse<System.IO.Stream> GetTrackerItemAttachmentContentWithHttpInfo(int itemId, int attachmentId, int operationIndex = 0);
    /// <summary>
    /// Download Attachments Of Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>System.IO.Stream</returns>
    System.IO.Stream GetTrackerItemAttachmentContents(int itemId, int operationIndex = 0);

    /// <summary>
    /// Download Attachments Of Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of System.IO.Stream</returns>
    ApiResponse<System.IO.Stream> GetTrackerItemAttachmentContentsWithHttpInfo(int itemId, int operationIndex = 0);
    /// <summary>
    /// List Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="fileName">Filter attachments with the given file name. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>AttachmentSearchResult</returns>
    AttachmentSearchResult GetTrackerItemAttachments(int itemId, string fileName = default(string), int operationIndex = 0);

    /// <summary>
    /// List Attachments Of Tracker Item.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="fileName">Filter attachments with the given file name. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of AttachmentSearchResult</returns>
    ApiResponse<AttachmentSearchResult> GetTrackerItemAttachmentsWithHttpInfo(int itemId, string fileName = default(string), int operationIndex = 0);
    /// <summary>
    /// Download Attachments Of Tracker Items
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemAttachmentRequest">Attachment identification parameters</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>System.IO.Stream</returns>
    System.IO.Stream GetTrackerItemsAttachmentContents(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0);

    /// <summary>
    /// Download Attachments Of Tracker Items
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemAttachmentRequest">Attachment identification parameters</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of System.IO.Stream</returns>
    ApiResponse<System.IO.Stream> GetTrackerItemsAttachmentContentsWithHttpInfo(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0);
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
    /// <returns>Attachment</returns>
    Attachment UpdateAttachmentOfTrackerItem(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0);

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
    /// <returns>ApiResponse of Attachment</returns>
    ApiResponse<Attachment> UpdateAttachmentOfTrackerItemWithHttpInfo(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0);
    /// <summary>
    /// Upload Attachment To Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachments"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>List&lt;Attachment&gt;</returns>
    List<Attachment> UploadTrackerItemAttachment(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0);

    /// <summary>
    /// Upload Attachment To Tracker Item
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId"></param>
    /// <param name="attachments"> (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of List&lt;Attachment&gt;</returns>
    ApiResponse<List<Attachment>> UploadTrackerItemAttachmentWithHttpInfo(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0);
}
