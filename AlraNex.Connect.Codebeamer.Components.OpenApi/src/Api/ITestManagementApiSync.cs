using System.Collections.Generic;
using RestSharp;

using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ITestManagementApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Automatically apply test step reuse
        /// </summary>
        /// <remarks>
        /// Automatically apply test steps reuse for given test cases. If usageSettings is omitted, TestCaseGenerateCommonStepsForAll.SUGGEST will be used.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="autoApplyTestStepReuses"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerItemReference&gt;</returns>
        List<TrackerItemReference> AutoApplyStepReuses(AutoApplyTestStepReuses autoApplyTestStepReuses, int operationIndex = 0);

        /// <summary>
        /// Automatically apply test step reuse
        /// </summary>
        /// <remarks>
        /// Automatically apply test steps reuse for given test cases. If usageSettings is omitted, TestCaseGenerateCommonStepsForAll.SUGGEST will be used.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="autoApplyTestStepReuses"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerItemReference&gt;</returns>
        ApiResponse<List<TrackerItemReference>> AutoApplyStepReusesWithHttpInfo(AutoApplyTestStepReuses autoApplyTestStepReuses, int operationIndex = 0);
        #endregion Synchronous Operations
    }
}
