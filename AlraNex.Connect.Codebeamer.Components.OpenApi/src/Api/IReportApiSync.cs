using RestSharp;

using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface IReportApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Create a tracker report
        /// </summary>
        /// <remarks>
        /// Creates a report settings, the report result will be available with the report id in the returned result.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="simpleReportSettings"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>SimpleReportSettings</returns>
        SimpleReportSettings CreateReport(SimpleReportSettings simpleReportSettings, int operationIndex = 0);

        /// <summary>
        /// Create a tracker report
        /// </summary>
        /// <remarks>
        /// Creates a report settings, the report result will be available with the report id in the returned result.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="simpleReportSettings"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of SimpleReportSettings</returns>
        ApiResponse<SimpleReportSettings> CreateReportWithHttpInfo(SimpleReportSettings simpleReportSettings, int operationIndex = 0);
        /// <summary>
        /// Gets the report result by id
        /// </summary>
        /// <remarks>
        /// Gets the result of the report.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="page">The requested page of a paginated report result. If omitted, the &#x60;pageSize&#x60; parameter is also omitted, meaning the entire report is returned. (optional)</param>
        /// <param name="pageSize">The maximum number of report items to include in the requested page of a paginated report result. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ReportResult</returns>
        ReportResult GetReportById(int reportId, int? page = default, int? pageSize = default, int operationIndex = 0);

        /// <summary>
        /// Gets the report result by id
        /// </summary>
        /// <remarks>
        /// Gets the result of the report.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="page">The requested page of a paginated report result. If omitted, the &#x60;pageSize&#x60; parameter is also omitted, meaning the entire report is returned. (optional)</param>
        /// <param name="pageSize">The maximum number of report items to include in the requested page of a paginated report result. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ReportResult</returns>
        ApiResponse<ReportResult> GetReportByIdWithHttpInfo(int reportId, int? page = default, int? pageSize = default, int operationIndex = 0);
        /// <summary>
        /// Gets the report items by id
        /// </summary>
        /// <remarks>
        /// Gets the items of the report.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="page">The requested page of a paginated report result. (optional)</param>
        /// <param name="pageSize">The maximum number of report items to include in the requested page of a paginated report result. (optional, default to 50)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ReportItemResult</returns>
        ReportItemResult GetReportItemsById(int reportId, int? page = default, int? pageSize = default, int operationIndex = 0);

        /// <summary>
        /// Gets the report items by id
        /// </summary>
        /// <remarks>
        /// Gets the items of the report.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="page">The requested page of a paginated report result. (optional)</param>
        /// <param name="pageSize">The maximum number of report items to include in the requested page of a paginated report result. (optional, default to 50)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ReportItemResult</returns>
        ApiResponse<ReportItemResult> GetReportItemsByIdWithHttpInfo(int reportId, int? page = default, int? pageSize = default, int operationIndex = 0);
        /// <summary>
        /// Updates an existing report setting
        /// </summary>
        /// <remarks>
        /// Modifies the report parameters such as the columns and the filter defined in the report settings.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="simpleReportSettings"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>SimpleReportSettings</returns>
        SimpleReportSettings UpdateReport(int reportId, SimpleReportSettings simpleReportSettings, int operationIndex = 0);

        /// <summary>
        /// Updates an existing report setting
        /// </summary>
        /// <remarks>
        /// Modifies the report parameters such as the columns and the filter defined in the report settings.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="simpleReportSettings"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of SimpleReportSettings</returns>
        ApiResponse<SimpleReportSettings> UpdateReportWithHttpInfo(int reportId, SimpleReportSettings simpleReportSettings, int operationIndex = 0);
        #endregion Synchronous Operations
    }
}
