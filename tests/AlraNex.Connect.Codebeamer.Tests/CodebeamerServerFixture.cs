/*
 * Starts a Server on a loopback port the operating system picked, loaded from data.json in the
 * test output folder, and stops it on disposal; tests reach it through ApiUrl. Basic and Bearer
 * hand out TestAuthenticationProvider instances aimed at that URL, which answer every
 * configuration question with a fixed value and build an OpenApiConfiguration from the user and
 * password or from the token they were given.
 */
using System.Net;
using System.Net.Sockets;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Authentication.Providers;
using CodebeamerServer;

namespace AlraNex.Connect.Codebeamer.Tests;

/// <summary>
/// Starts the Codebeamer stand-in on a free port with its seed data.
/// </summary>
public sealed class CodebeamerServerFixture : IDisposable
{
    private readonly Server _server;

    public CodebeamerServerFixture()
    {
        // Binding to port 0 lets the system choose a free port; the listener is stopped again so
        // that the Server can bind that port itself.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // The path hangs on the base directory, so data.json has to sit next to the test assembly.
        _server = new Server(port, Store.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json")));
        _server.Start();
    }

    public string ApiUrl => _server.ApiUrl;

    public TestAuthenticationProvider Basic(string user, string password) => new(ApiUrl, AuthenticationType.UsernameAndPassword, user, password, null);

    public TestAuthenticationProvider Bearer(string token) => new(ApiUrl, AuthenticationType.AccessToken, null, null, token);

    public void Dispose() => _server.Dispose();
}

/// <summary>
/// Hands fixed connection values to the clients, as the add-in's providers do after sign-in.
/// </summary>
public sealed class TestAuthenticationProvider(string apiUrl, AuthenticationType type, string user, string password, string token) : IAuthenticationProvider
{
    public string ApiUrl => apiUrl;
    /// <summary>
    /// The web URL is the same as the API URL.
    /// </summary>
    public string WebUrl => apiUrl;
    public AuthenticationType AuthenticationType => type;
    public AccessTokenConfig ConfigAccessToken => null;
    public OpenIdConnectConfig ConfigOpenId => null;
    public UserNameConfig ConfigUser => null;
    public bool ConfigurationExpired => false;
    public string RestClientId => "tests";
    public bool DisableSslValidation => false;
    public TimeSpan HttpRequestTimeout => TimeSpan.FromSeconds(30);

    /// <summary>
    /// Each call builds a new configuration; the cancellation token is not used.
    /// </summary>
    public Task<IOpenApiConfiguration> GetOpenApiConfigurationAsync(CancellationToken token1 = default)
        => Task.FromResult<IOpenApiConfiguration>(new OpenApiConfiguration { BasePath = apiUrl, Username = user, Password = password, AccessToken = token, Timeout = TimeSpan.FromSeconds(30) });

    public void RemoveClientIdTokenFromCache()
    {
    }
}
