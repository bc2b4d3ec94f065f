using RestSharp;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ITestRunApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Creates a new test run entry for the specific test case
        /// </summary>
        /// <remarks>
        /// The test step results of test case run is also created.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> CreateTestRunForTestCaseAsync(int testRunTrackerId, CreateTestRunRequest createTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Creates a new test run entry for the specific test case
        /// </summary>
        /// <remarks>
        /// The test step results of test case run is also created.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<TrackerItem>> CreateTestRunForTestCaseWithHttpInfoAsync(int testRunTrackerId, CreateTestRunRequest createTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <summary>
        /// Creates a new test run entries under a test run for each test case in the given test sets
        /// </summary>
        /// <remarks>
        /// For every test set in the request body all test cases of that test set will have a new test run. The test step results of test case run are also created.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunFromTestSetsRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TestRunResult</returns>
        System.Threading.Tasks.Task<TestRunResult> CreateTestRunForTestSetsAsync(int testRunTrackerId, CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Creates a new test run entries under a test run for each test case in the given test sets
        /// </summary>
        /// <remarks>
        /// For every test set in the request body all test cases of that test set will have a new test run. The test step results of test case run are also created.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunFromTestSetsRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TestRunResult)</returns>
        System.Threading.Tasks.Task<ApiResponse<TestRunResult>> CreateTestRunForTestSetsWithHttpInfoAsync(int testRunTrackerId, CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <summary>
        /// Update existing test run
        /// </summary>
        /// <remarks>
        /// Updates the status, the executor or the date of execution of an existing test run.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunId"></param>
        /// <param name="updateTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> UpdateTestRunResultAsync(int testRunId, UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Update existing test run
        /// </summary>
        /// <remarks>
        /// Updates the status, the executor or the date of execution of an existing test run.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunId"></param>
        /// <param name="updateTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<TrackerItem>> UpdateTestRunResultWithHttpInfoAsync(int testRunId, UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <summary>
        /// Create or update a test run from automation results
        /// </summary>
        /// <remarks>
        /// When an existing test run is specified then it will be updated else a new test run will be created. The status of test runs are always dependent on the status results of test steps
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="automatedTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> UploadAutomatedTestResultsAsync(int testRunTrackerId, AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Create or update a test run from automation results
        /// </summary>
        /// <remarks>
        /// When an existing test run is specified then it will be updated else a new test run will be created. The status of test runs are always dependent on the status results of test steps
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="automatedTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<TrackerItem>> UploadAutomatedTestResultsWithHttpInfoAsync(int testRunTrackerId, AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        #endregion Asynchronous Operations
    }
}
