/*
 * Plain settings object that the provider fills for each request; the provider overwrites the
 * three-minute default timeout with its own HttpRequestTimeout.
 */
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Common.Authentication.Providers;

public class OpenApiConfiguration : IOpenApiConfiguration
{
    public string BasePath { get; set; }

    public string AccessToken { get; set; }

    public string Password { get; set; }

    public string Username { get; set; }

    public bool DisableSslValidation { get; set; }

    public TimeSpan Timeout { get; set; } = TimeSpan.FromMinutes(3);
}
