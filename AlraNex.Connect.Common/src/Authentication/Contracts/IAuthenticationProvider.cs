using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Authentication.Configurations;

namespace AlraNex.Connect.Common.Authentication.Contracts;

/// <summary>
/// Supplies the URLs, login settings and the resulting API client settings for one server type.
/// </summary>
public interface IAuthenticationProvider
{
    /// <summary>
    /// Static abstract member, so the supported types can be read from the type without an
    /// instance.
    /// </summary>
#if NET7_0_OR_GREATER
    static abstract IEnumerable<AuthenticationType> GetSupportedTypes();
#endif

    string ApiUrl { get; }

    string WebUrl { get; }

    AuthenticationType AuthenticationType { get; }

    AccessTokenConfig ConfigAccessToken { get; }

    OpenIdConnectConfig ConfigOpenId { get; }

    UserNameConfig ConfigUser { get; }

    /// <summary>
    /// True when the stored settings no longer match and must be rebuilt.
    /// </summary>
    bool ConfigurationExpired { get; }

    /// <summary>
    /// Result can be null when no configuration could be built.
    /// </summary>
    Task<IOpenApiConfiguration?> GetOpenApiConfigurationAsync(CancellationToken token = default);

    void RemoveClientIdTokenFromCache();

    string RestClientId { get; }

    bool DisableSslValidation { get; }

    TimeSpan HttpRequestTimeout { get; }
}

public interface IJamaAuthenticationProvider : IAuthenticationProvider
{
    ApiCredentialConfig ConfigApiCredential { get; }
}
