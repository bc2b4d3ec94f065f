using System;

using System.Threading;

using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IMigrationApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Migrate attachments of tracker items and/or wiki pages, which were on codebeamer 21.09 or before.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task MigrateAttachmentsAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Migrate attachments of tracker items and/or wiki pages, which were on codebeamer 21.09 or before.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> MigrateAttachmentsWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);
    }
}
