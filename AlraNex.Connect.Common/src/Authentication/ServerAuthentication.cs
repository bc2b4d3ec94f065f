/*
 * Collects a server URL, connection options and one active set of credentials, which an
 * authentication provider then reads as IServerAuthentication. Each Set method clears all four
 * credential objects before it fills one and records the matching AuthenticationType, so only the
 * credentials from the last call remain. The constructor that takes a server setting maps that
 * setting onto these methods.
 */
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Settings;

namespace AlraNex.Connect.Common.Authentication;

public class ServerAuthentication : IServerAuthentication
{
    public string ServerUrl { get; }

    public IOpenIdConnectConfig OpenIdConnect { get; set; } = new OpenIdConnectConfig();

    public IUserNameConfig UsernameCredentials { get; set; } = new UserNameConfig();

    public IAccessTokenConfig AccessTokenCredentials { get; set; } = new AccessTokenConfig();

    public IApiCredentialConfig ClientSecret { get; set; } = new ApiCredentialConfig();

    public AuthenticationType AuthenticationType { get; protected set; }

    public bool DisableSslValidation { get; set; }

    public TimeSpan HttpRequestTimeout { get; set; } = TimeSpan.FromMinutes(3);


    public ServerAuthentication(string serverUrl)
    {
        // A null URL becomes empty, and the provider's null-or-empty check later rejects it.
        ServerUrl = serverUrl ?? string.Empty;  // validation will be done afterwards in client provider object

        AuthenticationType = AuthenticationType.None;
    }

    public ServerAuthentication(IServerSetting serverSetting) : this(serverSetting.ServerUrl)
    {
        DisableSslValidation = serverSetting.DisableSslValidation;
        // A zero timeout becomes three minutes, so an unset setting does not trip the provider's
        // check against TimeSpan.Zero.
        HttpRequestTimeout = serverSetting.Timeout == TimeSpan.Zero ? TimeSpan.FromMinutes(3) : serverSetting.Timeout;

        switch (serverSetting.AuthenticationType)
        {
            case AuthenticationType.None:
                break;
            case AuthenticationType.UsernameAndPassword:
                SetUsernameAndPassword(serverSetting.UsernameCredentials.Username, serverSetting.UsernameCredentials.Password);
                break;
            case AuthenticationType.AccessToken:
                // The token is read from the Password field of AccessTokenCredentials and is
                // stored with no refresh token.
                SetAccessToken(serverSetting.AccessTokenCredentials.Password);
                break;
            case AuthenticationType.OpenIdConnect:
                SetOpenId(serverSetting.OpenIdConnect);
                break;
            // Saml and ApiCredential both pass the username and password as client id and secret,
            // and both end up as AuthenticationType.ApiCredential.
            case AuthenticationType.Saml:
            case AuthenticationType.ApiCredential:
                SetClientSecret(serverSetting.UsernameCredentials.Username, serverSetting.UsernameCredentials.Password);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Stores an empty refresh token.
    /// </summary>
    public void SetAccessToken(string accessToken) => SetAccessToken(accessToken, string.Empty);

    public void SetAccessToken(string accessToken, string refreshToken)
    {
        Reset();
        AuthenticationType = AuthenticationType.AccessToken;
        AccessTokenCredentials.Set(accessToken, refreshToken);
    }

    public void SetClientSecret(string clientId, string clientSecret)
    {
        Reset();
        AuthenticationType = AuthenticationType.ApiCredential;
        ClientSecret.Set(clientId, clientSecret);
    }

    public void SetUsernameAndPassword(string username, string password)
    {
        Reset();
        AuthenticationType = AuthenticationType.UsernameAndPassword;
        UsernameCredentials.Set(username, password);
    }

    public void SetOpenId(IOpenIdConnectConfig openIdConnectConfig)
    {
        Reset();
        AuthenticationType = AuthenticationType.OpenIdConnect;
        OpenIdConnect.Set(openIdConnectConfig);
    }

    private void Reset()
    {
        AccessTokenCredentials.Reset();
        UsernameCredentials.Reset();
        ClientSecret.Reset();
        OpenIdConnect.Reset();
    }
}
