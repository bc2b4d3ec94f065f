using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using RestSharp;
using RestSharp.Serializers;

namespace MelteBex.Components.Codebeamer.OpenApi.Client;

/// <summary>
///     Contract for Asynchronous RESTful API.
/// </summary>
public interface IAsynchronousClient
{
    /// <summary>
    ///     Executes a GET http request asynchronously.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
    /// <returns>Task of RestResponse</returns>
    Task<ApiResponse<T>>
        GetAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Executes a POST http request asynchronously.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
    /// <returns>Task of RestResponse</returns>
    Task<ApiResponse<T>>
        PostAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Executes a PUT http request asynchronously.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
    /// <returns>Task of RestResponse</returns>
    Task<ApiResponse<T>>
        PutAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Executes a DELETE http request asynchronously.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
    /// <returns>Task of RestResponse</returns>
    Task<ApiResponse<T>>
        DeleteAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Executes a HEAD http request asynchronously.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
    /// <returns>Task of RestResponse</returns>
    Task<ApiResponse<T>>
        HeadAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Executes a OPTIONS http request asynchronously.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
    /// <returns>Task of RestResponse</returns>
    Task<ApiResponse<T>>
        OptionsAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Executes a PATCH http request asynchronously.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
    /// <returns>Task of RestResponse</returns>
    Task<ApiResponse<T>>
        PatchAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default);
}
