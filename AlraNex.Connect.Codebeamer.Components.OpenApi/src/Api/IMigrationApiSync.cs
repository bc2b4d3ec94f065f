using System;


using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of synchronous functions to interact with the API
    /// </summary>
    public interface IMigrationApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Migrate attachments of tracker items and/or wiki pages, which were on codebeamer 21.09 or before.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        void MigrateAttachments(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0);

        /// <summary>
        /// Migrate attachments of tracker items and/or wiki pages, which were on codebeamer 21.09 or before.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> MigrateAttachmentsWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0);
    }
}
