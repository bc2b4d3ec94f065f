/*
 * Describes a server connection: its URL, the chosen AuthenticationType and one credential set per
 * login kind, with setters for a token, a token plus refresh token, client id and secret, or
 * username and password, plus SSL and timeout options.
 */
using AlraNex.Connect.Common.Authentication.Contracts;

using NLog;

namespace AlraNex.Connect.Common.Authentication;

public interface IServerAuthentication
{
    string ServerUrl { get; }

    AuthenticationType AuthenticationType { get; }

    IUserNameConfig UsernameCredentials { get; }

    IAccessTokenConfig AccessTokenCredentials { get; }

    IOpenIdConnectConfig OpenIdConnect { get; }

    IApiCredentialConfig ClientSecret { get; }

    void SetAccessToken(string accessToken);

    void SetAccessToken(string accessToken, string refreshToken);

    void SetClientSecret(string clientId, string clientSecret);

    void SetUsernameAndPassword(string username, string password);

    bool DisableSslValidation { get; }

    TimeSpan HttpRequestTimeout { get; }
}
