/*
 * Executes REST requests through RestSharp for both the synchronous and asynchronous verb methods,
 * which all funnel into Exec or ExecAsync. These pick the given configuration or
 * GlobalConfiguration.Instance, build a fresh RestClient from it and a RestRequest from the
 * RequestOptions, run the request and turn the RestResponse into an ApiResponse. Request bodies
 * are written and response bodies read with SerializerSettings. A client is created and disposed
 * for each call, so nothing but the base URL and the settings is kept between requests.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using HttpMethod = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.HttpMethod;

namespace MelteBex.Components.Codebeamer.OpenApi.Client;

/// <summary>
///     Provides a default implementation of an Api client (both synchronous and asynchronous implementations),
///     encapsulating general REST accessor use cases. Bodies are written and read with Newtonsoft.Json; HTTP errors
///     are returned in the response, throwing is left to the ExceptionFactory of the API class.
/// </summary>
public partial class ApiClient : ISynchronousClient, IAsynchronousClient
{
    /// <summary>
    /// Fallback base URL, used whenever the configuration names no server URL for the operation.
    /// </summary>
    private readonly string _baseUrl;

    /// <summary>
    ///     Serializer settings of request and response bodies: names from DataMember attributes, null members left out.
    /// </summary>
    public JsonSerializerSettings SerializerSettings { get; set; } = new JsonSerializerSettings
    {
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        NullValueHandling = NullValueHandling.Ignore,
        ContractResolver = new DefaultContractResolver
        {
            NamingStrategy = new CamelCaseNamingStrategy { OverrideSpecifiedNames = false }
        }
    };

    /// <summary>
    /// Reads the base path of the global configuration, which is created on first use; an empty
    /// base path there makes this constructor throw.
    /// </summary>
    public ApiClient() : this(GlobalConfiguration.Instance.BasePath)
    {
    }

    public ApiClient(string basePath)
    {
        // Null or empty is refused; any other text, including whitespace, is taken as given.
        if (string.IsNullOrEmpty(basePath))
            throw new ArgumentException("basePath cannot be empty");
        _baseUrl = basePath;
    }

    /// <summary>
    /// Maps the client's verb enum onto RestSharp's; a value outside the seven listed ones throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static Method ToMethod(HttpMethod method) => method switch
    {
        HttpMethod.Get => Method.Get,
        HttpMethod.Post => Method.Post,
        HttpMethod.Put => Method.Put,
        HttpMethod.Delete => Method.Delete,
        HttpMethod.Head => Method.Head,
        HttpMethod.Options => Method.Options,
        HttpMethod.Patch => Method.Patch,
        _ => throw new ArgumentOutOfRangeException(nameof(method))
    };

    private RestRequest NewRequest(HttpMethod method, string path, RequestOptions options, IReadableConfiguration configuration)
    {
        var request = new RestRequest(path, ToMethod(method));

        // Each path parameter replaces its "{name}" placeholder in the path, e.g. itemId "7" turns
        // "/v3/items/{itemId}/children" into "/v3/items/7/children".
        foreach (var pathParam in options.PathParameters)
            request.AddParameter(new UrlSegmentParameter(pathParam.Key, pathParam.Value));

        // Every value of a key becomes its own pair, so key "ids" with values "1" and "2" gives
        // ids=1&ids=2.
        foreach (var queryParam in options.QueryParameters)
        foreach (var value in queryParam.Value)
            request.AddQueryParameter(queryParam.Key, value);

        // Default headers go in first, so request headers set below with AddOrUpdateHeader replace
        // a default of the same name.
        if (configuration.DefaultHeaders != null)
            foreach (var headerParam in configuration.DefaultHeaders)
                request.AddHeader(headerParam.Key, headerParam.Value);

        // Content-Type is held back from the headers and used only as the content type of the
        // body.
        string contentType = null;
        foreach (var headerParam in options.HeaderParameters)
        foreach (var value in headerParam.Value)
        {
            // Several Content-Type values leave the last one, and without Data it is dropped;
            // other headers with several values also keep only the last one, as each
            // AddOrUpdateHeader call replaces the earlier value.
            if (string.Equals(headerParam.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                contentType = value;
            else
                request.AddOrUpdateHeader(headerParam.Key, value);
        }

        foreach (var formParam in options.FormParameters)
            request.AddParameter(formParam.Key, formParam.Value);

        if (options.Data != null)
        {
            // A Stream body is read into bytes and defaults to application/octet-stream; anything
            // else is JSON-serialized, so even a string body is sent as a quoted JSON string.
            if (options.Data is Stream stream)
                request.AddBody(ClientUtils.ReadAsBytes(stream), contentType ?? "application/octet-stream");
            else
                request.AddStringBody(JsonConvert.SerializeObject(options.Data, SerializerSettings), contentType ?? "application/json");
        }

        foreach (var fileParam in options.FileParameters)
        foreach (var file in fileParam.Value)
        {
            // Each file is read fully into memory; only a FileStream gives a real, sanitized file
            // name, and other streams get a fixed placeholder name.
            var bytes = ClientUtils.ReadAsBytes(file);
            var fileName = file is FileStream fileStream ? ClientUtils.SanitizeFilename(fileStream.Name) : "no_file_name_provided";
            request.AddFile(fileParam.Key, bytes, fileName);
        }

        // Any file forces a multipart request, in which the form parameters are sent as parts as
        // well.
        if (options.FileParameters.Count > 0)
            request.AlwaysMultipartFormData = true;

        return request;
    }

    private RestClient NewClient(RequestOptions options, IReadableConfiguration configuration)
    {
        // A server URL configured for the operation and index wins over the base URL given to the
        // constructor.
        var baseUrl = configuration.GetOperationServerUrl(options.Operation, options.OperationIndex) ?? _baseUrl;
        // A Timeout of zero or less falls back to DEFAULT_TIMEOUT_MS, while 30000 gives 30
        // seconds; ThrowOnAnyError false makes RestSharp report HTTP errors in the response.
        var clientOptions = new RestClientOptions(baseUrl)
        {
            ClientCertificates = configuration.ClientCertificates,
            Timeout = TimeSpan.FromMilliseconds(configuration.Timeout > 0 ? configuration.Timeout : Configuration.DEFAULT_TIMEOUT_MS),
            Proxy = configuration.Proxy,
            UserAgent = configuration.UserAgent,
            ThrowOnAnyError = false,
        };
        // With this flag set, every server certificate is accepted, whatever errors its validation
        // found.
        if (configuration.DisableSslValidation)
            clientOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => true;
        return new RestClient(clientOptions);
    }

    private ApiResponse<T> ToApiResponse<T>(RestResponse response)
    {
        // Case-insensitive keys, so response and content headers that differ only in case are
        // collected under one key.
        var headers = new Multimap<string, string>(StringComparer.OrdinalIgnoreCase);
        // Response and content headers go into the same map; a header without a value is stored as
        // null.
        foreach (var header in response.Headers ?? Enumerable.Empty<HeaderParameter>())
            headers.Add(header.Name, header.Value?.ToString());
        foreach (var header in response.ContentHeaders ?? Enumerable.Empty<HeaderParameter>())
            headers.Add(header.Name, header.Value?.ToString());

        // Data stays default for a failed status or an empty body, so callers must check the
        // status, not only Data.
        T data = default;
        if (response.IsSuccessful && !string.IsNullOrEmpty(response.Content))
        {
            // string gets the raw text, Stream a MemoryStream over the raw bytes, byte[] the raw
            // bytes, and object stays null; every other type is JSON-deserialized, and malformed
            // JSON then throws out of the call.
            if (typeof(T) == typeof(string))
                data = (T)(object)response.Content;
            else if (typeof(T) == typeof(Stream))
                data = (T)(object)new MemoryStream(response.RawBytes ?? Array.Empty<byte>());
            else if (typeof(T) == typeof(byte[]))
                data = (T)(object)response.RawBytes;
            else if (typeof(T) != typeof(object))
                data = JsonConvert.DeserializeObject<T>(response.Content, SerializerSettings);
        }

        // ErrorText carries RestSharp's error message, e.g. from a failed connection, and Cookies
        // is never null.
        var result = new ApiResponse<T>(response.StatusCode, headers, data, response.Content)
        {
            ErrorText = response.ErrorMessage,
            Cookies = response.Cookies?.Cast<Cookie>().ToList() ?? new List<Cookie>()
        };
        return result;
    }

    private ApiResponse<T> Exec<T>(HttpMethod method, string path, RequestOptions options, IReadableConfiguration configuration)
    {
        var config = configuration ?? GlobalConfiguration.Instance;
        // The using disposes the per-call RestClient once the response has been read.
        using var client = NewClient(options, config);
        var response = client.Execute(NewRequest(method, path, options, config));
        return ToApiResponse<T>(response);
    }

    /// <summary>
    /// Same steps as Exec, but awaited and cancellable.
    /// </summary>
    private async Task<ApiResponse<T>> ExecAsync<T>(HttpMethod method, string path, RequestOptions options, IReadableConfiguration configuration, CancellationToken cancellationToken)
    {
        var config = configuration ?? GlobalConfiguration.Instance;
        using var client = NewClient(options, config);
        var response = await client.ExecuteAsync(NewRequest(method, path, options, config), cancellationToken).ConfigureAwait(false);
        // A cancellation requested by the time the response arrives becomes an
        // OperationCanceledException instead of a returned response.
        cancellationToken.ThrowIfCancellationRequested();
        return ToApiResponse<T>(response);
    }

    /// <summary>
    /// Each synchronous verb method only fixes the verb and hands the rest to Exec.
    /// </summary>
    public ApiResponse<T> Get<T>(string path, RequestOptions options, IReadableConfiguration configuration = null) => Exec<T>(HttpMethod.Get, path, options, configuration);

    public ApiResponse<T> Post<T>(string path, RequestOptions options, IReadableConfiguration configuration = null) => Exec<T>(HttpMethod.Post, path, options, configuration);

    public ApiResponse<T> Put<T>(string path, RequestOptions options, IReadableConfiguration configuration = null) => Exec<T>(HttpMethod.Put, path, options, configuration);

    public ApiResponse<T> Delete<T>(string path, RequestOptions options, IReadableConfiguration configuration = null) => Exec<T>(HttpMethod.Delete, path, options, configuration);

    public ApiResponse<T> Head<T>(string path, RequestOptions options, IReadableConfiguration configuration = null) => Exec<T>(HttpMethod.Head, path, options, configuration);

    public ApiResponse<T> Options<T>(string path, RequestOptions options, IReadableConfiguration configuration = null) => Exec<T>(HttpMethod.Options, path, options, configuration);

    public ApiResponse<T> Patch<T>(string path, RequestOptions options, IReadableConfiguration configuration = null) => Exec<T>(HttpMethod.Patch, path, options, configuration);

    /// <summary>
    /// Each asynchronous verb method only fixes the verb and hands the rest to ExecAsync.
    /// </summary>
    public Task<ApiResponse<T>> GetAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default) => ExecAsync<T>(HttpMethod.Get, path, options, configuration, cancellationToken);

    public Task<ApiResponse<T>> PostAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default) => ExecAsync<T>(HttpMethod.Post, path, options, configuration, cancellationToken);

    public Task<ApiResponse<T>> PutAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default) => ExecAsync<T>(HttpMethod.Put, path, options, configuration, cancellationToken);

    public Task<ApiResponse<T>> DeleteAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default) => ExecAsync<T>(HttpMethod.Delete, path, options, configuration, cancellationToken);

    public Task<ApiResponse<T>> HeadAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default) => ExecAsync<T>(HttpMethod.Head, path, options, configuration, cancellationToken);

    public Task<ApiResponse<T>> OptionsAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default) => ExecAsync<T>(HttpMethod.Options, path, options, configuration, cancellationToken);

    public Task<ApiResponse<T>> PatchAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default) => ExecAsync<T>(HttpMethod.Patch, path, options, configuration, cancellationToken);
}
