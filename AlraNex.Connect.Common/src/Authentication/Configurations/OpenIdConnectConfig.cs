/*
 * Holds OpenID Connect client settings and the token obtained with them. Fields start empty except
 * the scope, which starts as DEFAULT_SCOPE. Reset restores those defaults and clears Token, and
 * Set copies another settings object field by field, then clears Token too. Both keep the same
 * Token instance and only reset its content.
 */
using AlraNex.Connect.Common.Authentication.Contracts;

namespace AlraNex.Connect.Common.Authentication.Configurations;

public class OpenIdConnectConfig : IOpenIdConnectConfig
{
    /// <summary>
    /// Default scope; under OpenID Connect, offline_access asks the server for a refresh token.
    /// </summary>
    public const string DEFAULT_SCOPE = "openid profile offline_access";

    /// <summary>
    /// Kept out of both JSON serializers, so settings saved as JSON carry no tokens.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public AccessTokenConfig Token { get; set; } = new();

    public string ClientId { get; set; } = null;

    public string ClientSecret { get; set; } = null;

    public string WellKnownEndpointUrl { get; set; } = null;

    public string TokenEndpointUrl { get; set; } = null;

    public string AuthorizationEndpointUrl { get; set; } = null;

    public int TokenRefreshTimeBufferInMinutes { get; set; } = 0;

    public int? RedirectPort { get; set; } = null;

    public int? RedirectWaitTimeout { get; set; } = null;

    public string ConfiguredScope { get; set; } = DEFAULT_SCOPE;
    
    /// <summary>
    /// Reset dereferences Token, which works because its initializer has already run before this
    /// constructor body.
    /// </summary>
    public OpenIdConnectConfig()
    {
        Reset();
    }

    public void Reset()
    {
        ClientId = string.Empty;
        ClientSecret = string.Empty;
        WellKnownEndpointUrl = string.Empty;
        TokenEndpointUrl = string.Empty;
        AuthorizationEndpointUrl = string.Empty;
        TokenRefreshTimeBufferInMinutes = 0;
        RedirectPort = null;
        RedirectWaitTimeout = null;
        ConfiguredScope = DEFAULT_SCOPE;

        Token.Reset();
    }

    /// <summary>
    /// A null source resets everything. Otherwise the token is cleared after copying, so one
    /// obtained under earlier settings is not reused.
    /// </summary>
    public void Set(IOpenIdConnectConfig openIdConnectConfig)
    {
        if (openIdConnectConfig == null) 
        { 
            Reset(); 
            return;  
        }

        ClientId = openIdConnectConfig.ClientId;
        ClientSecret = openIdConnectConfig.ClientSecret;
        WellKnownEndpointUrl = openIdConnectConfig.WellKnownEndpointUrl;
        TokenEndpointUrl = openIdConnectConfig.TokenEndpointUrl;
        AuthorizationEndpointUrl = openIdConnectConfig.AuthorizationEndpointUrl;
        TokenRefreshTimeBufferInMinutes = openIdConnectConfig.TokenRefreshTimeBufferInMinutes;
        RedirectPort = openIdConnectConfig.RedirectPort;
        RedirectWaitTimeout = openIdConnectConfig.RedirectWaitTimeout;
        ConfiguredScope = openIdConnectConfig.ConfiguredScope;
        
        Token.Reset();
    }

    /// <summary>
    /// Changes only these two URLs; the token and all other fields keep their values.
    /// </summary>
    public void SetAuthenticationUrls(string authorizationEndpointUrl, string tokenEndpointUrl)
    {
        AuthorizationEndpointUrl = authorizationEndpointUrl;
        TokenEndpointUrl = tokenEndpointUrl;
    }
}
