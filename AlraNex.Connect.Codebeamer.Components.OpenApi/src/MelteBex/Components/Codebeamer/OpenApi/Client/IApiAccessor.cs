using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using RestSharp;
using RestSharp.Serializers;

namespace MelteBex.Components.Codebeamer.OpenApi.Client;

/// <summary>
///     Represents configuration aspects required to interact with the API endpoints.
/// </summary>
public interface IApiAccessor
{
    /// <summary>
    ///     Gets or sets the configuration object
    /// </summary>
    /// <value>An instance of the Configuration</value>
    IReadableConfiguration Configuration { get; set; }

    /// <summary>
    ///     Gets the base path of the API client.
    /// </summary>
    /// <value>The base path</value>
    String GetBasePath();

    /// <summary>
    ///     Gets or sets the factory for creating Exceptions in certain failure modes from the API client.
    ///     Exceptions to be thrown can be registered here.
    /// </summary>
    ExceptionFactory ExceptionFactory { get; set; }
}
