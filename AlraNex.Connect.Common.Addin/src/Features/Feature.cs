namespace AlraNex.Connect.Common.Addin.Features;

/// <summary>
/// Supported and configured features for a connector instance.
/// </summary>
/// <remarks> Used when licensing app and license type are connected</remarks>
public enum Feature
{
    /// <summary>
    /// Username/password authentication
    /// </summary>
    UserPassword,

    /// <summary>
    /// Personal Access Token (PAT) authentication
    /// </summary>
    PersonalAccessToken,

    /// <summary>
    /// OIDC/OAuth2 authentication
    /// </summary>
    OpenIdConnect,

    /// <summary>
    /// SAML authentication
    /// </summary>
    Saml,

    /// <summary>
    /// API credential authentication
    /// </summary>
    ApiCredential,
}
