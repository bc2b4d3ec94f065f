using System.Collections.Generic;
using RestSharp;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ITestManagementApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Automatically apply test step reuse
        /// </summary>
        /// <remarks>
        /// Automatically apply test steps reuse for given test cases. If usageSettings is omitted, TestCaseGenerateCommonStepsForAll.SUGGEST will be used.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="autoApplyTestStepReuses"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerItemReference&gt;</returns>
        System.Threading.Tasks.Task<List<TrackerItemReference>> AutoApplyStepReusesAsync(AutoApplyTestStepReuses autoApplyTestStepReuses, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Automatically apply test step reuse
        /// </summary>
        /// <remarks>
        /// Automatically apply test steps reuse for given test cases. If usageSettings is omitted, TestCaseGenerateCommonStepsForAll.SUGGEST will be used.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="autoApplyTestStepReuses"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerItemReference&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<TrackerItemReference>>> AutoApplyStepReusesWithHttpInfoAsync(AutoApplyTestStepReuses autoApplyTestStepReuses, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        #endregion Asynchronous Operations
    }
}
