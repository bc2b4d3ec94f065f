/*
 * Connection settings an API client reads: base path, access token or username and password, SSL
 * check switch and timeout.
 */
namespace AlraNex.Connect.Common.Authentication.Api;

public interface IOpenApiConfiguration
{
    string BasePath { get; set; }

    string? AccessToken { get; set; }

    string Password { get; set; }

    string Username { get; set; }

    bool DisableSslValidation { get; }

    TimeSpan Timeout { get; }
}
