using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using RestSharp;
using RestSharp.Serializers;

namespace MelteBex.Components.Codebeamer.OpenApi.Client;

/// <summary>
///     Contract for Synchronous RESTful API.
/// </summary>
public interface ISynchronousClient
{
    /// <summary>
    ///     Executes a GET http request.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <returns>RestResponse</returns>
    ApiResponse<T> Get<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);

    /// <summary>
    ///     Executes a POST http request.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <returns>RestResponse</returns>
    ApiResponse<T> Post<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);

    /// <summary>
    ///     Executes a PUT http request.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <returns>RestResponse</returns>
    ApiResponse<T> Put<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);

    /// <summary>
    ///     Executes a DELETE http request.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <returns>RestResponse</returns>
    ApiResponse<T> Delete<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);

    /// <summary>
    ///     Executes a HEAD http request.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <returns>RestResponse</returns>
    ApiResponse<T> Head<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);

    /// <summary>
    ///     Executes a OPTIONS http request.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <returns>RestResponse</returns>
    ApiResponse<T> Options<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);

    /// <summary>
    ///     Executes a PATCH http request.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="path">Request path</param>
    /// <param name="options">Request options</param>
    /// <param name="configuration">A per-request configuration object.</param>
    /// <returns>RestResponse</returns>
    ApiResponse<T> Patch<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);
}
