/*
 * Turns an IServerAuthentication into per-request API settings for one server and one kind of
 * credential. The constructor validates and copies the configuration through SetConfiguration,
 * which also fixes RestClientId, and then registers a Flurl client under that id.
 * GetOpenApiConfigurationAsync builds a new OpenApiConfiguration on each call. For OpenID Connect
 * it reuses a valid token, then tries the refresh token, and finally requests a new token, storing
 * the result in a static cache that all instances share and that is keyed by API URL and client
 * id. Derived classes can add settings through SetDefaulConfiguration and can override
 * ConfigurationExpired and AcceptAnyCertificate.
 */
using System.Collections.Immutable;
using Flurl.Http;
using Flurl.Http.Configuration;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Authentication.OpenIdConnect;
using AlraNex.Connect.Common.Net;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Authentication.Providers;

public abstract class AuthenticationProvider : IAuthenticationProvider
{
    /// <summary>
    /// Passes null so that the other constructor falls back to a new OpenIdConnectService.
    /// </summary>
    public AuthenticationProvider(IServerAuthentication configuration) : this(null, configuration)
    {
    }

    public AuthenticationProvider(IOpenIdConnectService openIdConnectService, IServerAuthentication configuration)
    {
        // The three config objects must exist before SetConfiguration runs, because its Set
        // overloads reset and fill all of them.
        _aquireAsyncLock = new AsyncLock();
        ConfigAccessToken = new AccessTokenConfig();
        ConfigUser = new UserNameConfig();
        ConfigOpenId = new OpenIdConnectConfig();
        _openIdConnectService = openIdConnectService ?? new OpenIdConnectService();
        // SetConfiguration must run before the client registration below, because it assigns
        // RestClientId; since it is virtual, an override runs here, before any derived constructor
        // body.
        SetConfiguration(configuration);

        // RestClientId ends with a per-instance GUID, so two providers for the same server
        // register under different client names.
        FlurlHttp.Clients.Add(this.RestClientId, string.Empty, builder =>
        {
            builder.ConfigureInnerHandler(handler => { 
                // When DisableSslValidation is set, the default certificate check is replaced and
                // the result of AcceptAnyCertificate decides instead.
                if (DisableSslValidation)
                    handler.ServerCertificateCustomValidationCallback = (requestMessage, certificate, chain, sslPolicyErrors) => AcceptAnyCertificate();
            });
        });
    }

    public const int DEFAULT_REQUEST_TIMEOUT_IN_MINUTES = 3;

    public AuthenticationType AuthenticationType { get; protected set; } = AuthenticationType.None;

    public bool DisableSslValidation { get; private set; }

    public TimeSpan HttpRequestTimeout { get; private set; }

    public static IEnumerable<AuthenticationType> GetSupportedTypes() => Array.Empty<AuthenticationType>();


    public string RestClientId { get; private set; }

    public string? ApiUrl { get; protected set; }
    public string? WebUrl { get; protected set; }

    public AccessTokenConfig ConfigAccessToken { get; protected set; }

    public OpenIdConnectConfig ConfigOpenId { get; protected set; }

    public UserNameConfig ConfigUser { get; protected set; }

    /// <summary>
    /// Username and password never count as expired, and the two token kinds are checked through
    /// IsTokenExpired; any other type, including None, reports expired.
    /// </summary>
    public virtual bool ConfigurationExpired
    {
        get
        {
            switch (AuthenticationType)
            {
                case AuthenticationType.UsernameAndPassword:
                    return false;
                case AuthenticationType.AccessToken:
                    return IsTokenExpired(ConfigAccessToken);
                case AuthenticationType.OpenIdConnect:
                    return IsTokenExpired(ConfigOpenId?.Token);
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// Checks run in this order: null configuration, null or empty ServerUrl, zero timeout, then
    /// URL format; each one throws before any property is changed.
    /// </summary>
    protected virtual void SetConfiguration(IServerAuthentication configuration)
    {
        ArgumentNullException.ThrowIfNull(configuration);

        ArgumentException.ThrowIfNullOrEmpty(configuration.ServerUrl);
        ArgumentOutOfRangeException.ThrowIfEqual(configuration.HttpRequestTimeout, TimeSpan.Zero);

        if (!Flurl.Url.IsValid(configuration.ServerUrl))
            throw new UriFormatException("Invalid URI: The format of the URI could not be determined");

        // The API and web URLs both start as the server URL; derived classes can change them
        // through the protected setters.
        ApiUrl = configuration.ServerUrl;
        WebUrl = configuration.ServerUrl;

        AuthenticationType = configuration.AuthenticationType;
        DisableSslValidation = configuration.DisableSslValidation;
        HttpRequestTimeout = configuration.HttpRequestTimeout;
        // Only the credentials that match the type are copied, and each Set overload first clears
        // all three config objects; for any other type the configs are left as they are.
        switch (AuthenticationType)
        {
            case AuthenticationType.UsernameAndPassword:
                Set(configuration.UsernameCredentials);
                break;
            case AuthenticationType.AccessToken:
                Set(configuration.AccessTokenCredentials);
                break;
            case AuthenticationType.OpenIdConnect:
                Set(configuration.OpenIdConnect);
                break;
        }

        _requestUri = new Uri(configuration.ServerUrl!);
        // Example: scheme https, host h, port 443 and provider id g give "https|h|443|g".
        RestClientId = _requestUri?.Scheme + "|" + _requestUri?.Host + "|" + _requestUri?.Port + "|" + _authenticationProviderId;
    }

    /// <summary>
    /// Builds a new settings object on each call, so callers never share one. Username/password and
    /// access-token types copy the stored values. OpenID Connect may make network calls and throws
    /// AuthenticationException when ClientId or scope is empty or when no token can be obtained.
    /// Any other type gets only the base path, the timeout and the SSL flag.
    /// </summary>
    public virtual async Task<IOpenApiConfiguration> GetOpenApiConfigurationAsync(CancellationToken token = default)
    {
        var currentApiConfiguration = new OpenApiConfiguration();
        currentApiConfiguration.DisableSslValidation = DisableSslValidation;
        currentApiConfiguration.Timeout = HttpRequestTimeout;
        currentApiConfiguration.BasePath = ApiUrl;

        switch (AuthenticationType)
        {
            case AuthenticationType.UsernameAndPassword:
                currentApiConfiguration.Username = this.ConfigUser.Username;
                currentApiConfiguration.Password = this.ConfigUser.Password;
                break;
            case AuthenticationType.AccessToken:
                currentApiConfiguration.AccessToken = ConfigAccessToken.AccessToken;
                break;
            case AuthenticationType.OpenIdConnect:

                if (string.IsNullOrEmpty(ConfigOpenId.ClientId))
                    throw new AuthenticationException("ClientId is empty");

                if (string.IsNullOrEmpty(ConfigOpenId.ConfiguredScope))
                    throw new AuthenticationException("Scope is empty");
                
                // The lock belongs to this instance, so only one token fetch runs at a time per
                // provider, while the cache it reads is static and shared by every instance.
                using (await _aquireAsyncLock.LockAsync().ConfigureAwait(false))
                {
                    // A cached entry for the same API URL and client id overwrites this instance's
                    // token, so a token that another provider obtained is reused.
                    if (_tokenCache.TryGetValue(GetTokenCacheKey(), out var cachedTokens))
                    {
                        _logger.Debug("GetOpenApiConfigurationAsync() - get tokens from cache.");
                        ConfigOpenId.Token.Set(cachedTokens.AccessToken, cachedTokens.RefreshToken);
                    }

                    if (!ConfigOpenId.Token.IsAccessTokenExpired)
                    {
                        _logger.Debug("GetOpenApiConfigurationAsync() - accesstoken is not expired.");

                        currentApiConfiguration.AccessToken = ConfigOpenId.Token.AccessToken;
                        currentApiConfiguration.Username = ConfigOpenId.Token.Username;
                    }
                    else
                    {
                        _logger.Trace("GetOpenApiConfigurationAsync() - accesstoken is expired or not set.");

                        OperationResultItem<AccessTokenConfig> result;

                        // A failed refresh is only logged, and control falls through to the full
                        // token request below.
                        if (ConfigOpenId.Token.RefreshTokenIsSet)
                        {
                            _logger.Info("GetOpenApiConfigurationAsync() - RefreshToken: refreshtoken is available.");

                            var resultRefreshToken = await _openIdConnectService.RefreshTokenResponseAsync(ConfigOpenId, ConfigOpenId.Token.RefreshToken, token);
                            if (resultRefreshToken.IsSuccess)
                            {
                                _logger.Info("GetOpenApiConfigurationAsync() - updated accesstoken using refreshtoken.");
                                    
                                UpdateTokens(currentApiConfiguration, resultRefreshToken.Item);
                                // Returns early and skips the final debug log; the returned object
                                // is the same one the break path would return.
                                return currentApiConfiguration;
                            }
                            else
                            {
                                _logger.Info("GetOpenApiConfigurationAsync() - error getting accesstoken from refreshtoken: " + resultRefreshToken.ErrorMessage);
                            }
                        }

                        // Reached when no refresh token is set or when the refresh failed.
                        result = await _openIdConnectService.GetAccessTokenResponseAsync(ConfigOpenId, token);
                        if (!result.IsSuccess)
                        {
                            _logger.Info("GetOpenApiConfigurationAsync() - accesstoken: error receiving: " + result.ErrorMessage);
                            throw new AuthenticationException("accesstoken: error receiving: " + result.ErrorMessage);
                        }

                        _logger.Info("GetOpenApiConfigurationAsync() - received accesstoken.");
                        UpdateTokens(currentApiConfiguration, result.Item);
                    }
                    
                    _logger.Debug("GetOpenApiConfigurationAsync() - return accesstoken");
                }

                break;

            default:
                break;

        }
        return currentApiConfiguration;
    }

    /// <summary>
    /// Used by both token paths: it updates the static cache first, then this instance's token, and
    /// then copies the token into the result. SetDefaulConfiguration is called only here, so it
    /// does not run when a valid token was already present.
    /// </summary>
    private void UpdateTokens(OpenApiConfiguration result, AccessTokenConfig updatedTokenConfig)
    {
        var tokenItem = new TokenConfig(updatedTokenConfig.AccessToken, updatedTokenConfig.RefreshToken);
        // SetItem returns a new dictionary with the key added or replaced, and the static field is
        // reassigned to it.
        _tokenCache = _tokenCache.SetItem(GetTokenCacheKey(), tokenItem);

        ConfigOpenId.Token.Set(tokenItem.AccessToken, tokenItem.RefreshToken);

        result.AccessToken = ConfigOpenId.Token.AccessToken;
        result.Username = ConfigOpenId.Token.Username;

        SetDefaulConfiguration(result);
    }

    /// <summary>
    /// The key joins the API URL and client id, so URL u and client c give "u|c"; providers with
    /// the same pair share tokens.
    /// </summary>
    private string GetTokenCacheKey() => ApiUrl + "|" + ConfigOpenId.ClientId;

    /// <summary>
    /// Does nothing unless OpenID Connect is active with a client id; removing a key that is not
    /// present leaves the cache unchanged.
    /// </summary>
    public void RemoveClientIdTokenFromCache()
    {
        if (AuthenticationType == AuthenticationType.OpenIdConnect && !string.IsNullOrEmpty(ConfigOpenId.ClientId))
        {
            _tokenCache=_tokenCache.Remove(GetTokenCacheKey());
        }
    }

    protected void Set(IUserNameConfig userNameConfig)
    {
        Reset();
        ConfigUser.Set(userNameConfig.Username, userNameConfig.Password);
    }

    protected void Set(IAccessTokenConfig accessTokenConfig)
    {
        Reset();
        ConfigAccessToken.Set(accessTokenConfig.AccessToken, accessTokenConfig.RefreshToken);
    }

    protected void Set(IOpenIdConnectConfig openIdConnect)
    {
        Reset();
        ConfigOpenId.Set(openIdConnect);
    }

    /// <summary>
    /// Clears all three configs, so only the one filled afterwards holds credentials.
    /// </summary>
    protected void Reset()
    {
        ConfigAccessToken.Reset();
        ConfigUser.Reset();
        ConfigOpenId.Reset();
    }

    /// <summary>
    /// Hook for derived classes to adjust the settings after new tokens have been stored.
    /// </summary>
    protected virtual void SetDefaulConfiguration(IOpenApiConfiguration apiConfiguration)
    {
        // nop
    }

    /// <summary>
    /// A null config, or one without an access token, counts as expired; otherwise the config's own
    /// expiry flag decides.
    /// </summary>
    protected bool IsTokenExpired(AccessTokenConfig tokenConfig)
    {
        if (tokenConfig == null)
            return true;

        if (!tokenConfig.AccessTokenIsSet)
            return true;

        return tokenConfig.IsAccessTokenExpired;
    }

    /// <summary>
    /// The certificate callback returns this value when SSL validation is disabled; true accepts
    /// every certificate.
    /// </summary>
    protected virtual bool AcceptAnyCertificate() => true;

    protected readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
    protected readonly NLog.Logger _apiLogger = NLog.LogManager.GetLogger("ExtendedApiLogger");

    /// <summary>
    /// Static, so it is shared by all provider instances and keyed by GetTokenCacheKey.
    /// </summary>
    private static ImmutableDictionary<string, TokenConfig> _tokenCache = ImmutableDictionary<string, TokenConfig>.Empty;

    /// <summary>
    /// Field initializers run before the constructor body, so SetConfiguration can already include
    /// this id in RestClientId.
    /// </summary>
    private string _authenticationProviderId = Guid.NewGuid().ToString();
    private readonly IOpenIdConnectService _openIdConnectService;
    private AsyncLock _aquireAsyncLock;
    private Uri _requestUri;
}

/// <summary>
/// Access and refresh token pair stored in the token cache.
/// </summary>
public record TokenConfig(string AccessToken, string RefreshToken);
