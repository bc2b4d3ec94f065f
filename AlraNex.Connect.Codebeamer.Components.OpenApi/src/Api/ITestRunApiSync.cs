using RestSharp;

using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ITestRunApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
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
        /// <returns>TrackerItem</returns>
        TrackerItem CreateTestRunForTestCase(int testRunTrackerId, CreateTestRunRequest createTestRunRequest, int operationIndex = 0);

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
        /// <returns>ApiResponse of TrackerItem</returns>
        ApiResponse<TrackerItem> CreateTestRunForTestCaseWithHttpInfo(int testRunTrackerId, CreateTestRunRequest createTestRunRequest, int operationIndex = 0);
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
        /// <returns>TestRunResult</returns>
        TestRunResult CreateTestRunForTestSets(int testRunTrackerId, CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0);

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
        /// <returns>ApiResponse of TestRunResult</returns>
        ApiResponse<TestRunResult> CreateTestRunForTestSetsWithHttpInfo(int testRunTrackerId, CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0);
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
        /// <returns>TrackerItem</returns>
        TrackerItem UpdateTestRunResult(int testRunId, UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0);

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
        /// <returns>ApiResponse of TrackerItem</returns>
        ApiResponse<TrackerItem> UpdateTestRunResultWithHttpInfo(int testRunId, UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0);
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
        /// <returns>TrackerItem</returns>
        TrackerItem UploadAutomatedTestResults(int testRunTrackerId, AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0);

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
        /// <returns>ApiResponse of TrackerItem</returns>
        ApiResponse<TrackerItem> UploadAutomatedTestResultsWithHttpInfo(int testRunTrackerId, AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0);
        #endregion Synchronous Operations
    }
}
