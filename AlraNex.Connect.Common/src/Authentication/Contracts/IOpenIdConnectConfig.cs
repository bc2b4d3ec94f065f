/*
 * Read side of OpenID Connect settings: client credentials, endpoint URLs, refresh buffer,
 * redirect port and wait, and scope. Set copies a whole settings object, while
 * SetAuthenticationUrls changes only the two endpoint URLs.
 */
namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface IOpenIdConnectConfig : ICredentialConfig
{
    string AuthorizationEndpointUrl { get; }

    string ClientId { get; }

    string ClientSecret { get; }

    string TokenEndpointUrl { get; }

    int TokenRefreshTimeBufferInMinutes { get; }

    string WellKnownEndpointUrl { get; }

    int? RedirectPort { get; }

    int? RedirectWaitTimeout { get; }

    string ConfiguredScope { get; }

    void Set(IOpenIdConnectConfig openIdConnectConfig);

    void SetAuthenticationUrls(string authorizationEndpointUrl, string tokenEndpointUrl);
}
