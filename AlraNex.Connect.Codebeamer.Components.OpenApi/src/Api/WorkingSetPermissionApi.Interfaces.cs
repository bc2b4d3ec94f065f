/*
 * Declares one operation that sends a WorkingSetPermissionRequest for a working set id, in
 * blocking and task-based form, each paired with a WithHttpInfo twin. The plain forms return
 * nothing. The using directive supplies Object for the ApiResponse<Object> that the sync twin
 * returns.
 */
using System;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    public interface IWorkingSetPermissionApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Takes the working set id and the request body and returns void. Only
        /// UpdateWorkingSetPermissionWithHttpInfo exposes the response.
        /// </summary>
        void UpdateWorkingSetPermission(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> UpdateWorkingSetPermissionWithHttpInfo(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    public interface IWorkingSetPermissionApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Returns a non-generic Task, mirroring the void sync method, so awaiting it yields no
        /// value.
        /// </summary>
        System.Threading.Tasks.Task UpdateWorkingSetPermissionAsync(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> UpdateWorkingSetPermissionWithHttpInfoAsync(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);
        #endregion Asynchronous Operations
    }
}
