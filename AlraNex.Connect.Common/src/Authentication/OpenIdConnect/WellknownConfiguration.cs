using System.Text.Json.Serialization;

namespace AlraNex.Connect.Common.Authentication.OpenIdConnect;

/// <summary>
/// Subset of the OpenID Connect discovery document. Fields missing from the JSON keep their
/// defaults: empty strings and empty arrays, never null, unless the JSON has an explicit null. Only
/// AuthorizationEndpoint and TokenEndpoint are read by OpenIdConnectService; the rest are kept as
/// returned. The JSON names follow the discovery spec, so renaming a property does not change the
/// mapping, but changing a JsonPropertyName does and then breaks endpoint discovery.
/// </summary>
public class WellknownConfiguration
{
    /// <summary>
    /// The issuer.
    /// </summary>
    /// <value>
    /// The issuer.
    /// </value>
    [JsonPropertyName("issuer")]
    public string Issuer { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the authorization endpoint.
    /// </summary>
    /// <value>
    /// The authorization endpoint.
    /// </value>
    [JsonPropertyName("authorization_endpoint")]
    public string AuthorizationEndpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the token endpoint.
    /// </summary>
    /// <value>
    /// The token endpoint.
    /// </value>
    [JsonPropertyName("token_endpoint")]
    public string TokenEndpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the userinfo endpoint.
    /// </summary>
    /// <value>
    /// The userinfo endpoint.
    /// </value>
    [JsonPropertyName("userinfo_endpoint")]
    public string UserinfoEndpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the end eessionendpoint.
    /// </summary>
    /// <value>
    /// The end eessionendpoint.
    /// </value>
    [JsonPropertyName("end_session_endpoint")]
    public string EndEessionEndpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the introspection endpoint.
    /// </summary>
    /// <value>
    /// The introspection endpoint.
    /// </value>
    [JsonPropertyName("introspection_endpoint")]
    public string IntrospectionEndpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the revocation endpoint.
    /// </summary>
    /// <value>
    /// The revocation endpoint.
    /// </value>
    [JsonPropertyName("revocation_endpoint")]
    public string RevocationEndpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the device authorization endpoint.
    /// </summary>
    /// <value>
    /// The device authorization endpoint.
    /// </value>
    [JsonPropertyName("device_authorization_endpoint")]
    public string DeviceAuthorizationEndpoint { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the JWKS URI.
    /// </summary>
    /// <value>
    /// The JWKS URI.
    /// </value>
    [JsonPropertyName("jwks_uri")]
    public string JwksUri { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the grant types supported.
    /// </summary>
    /// <value>
    /// The grant types supported.
    /// </value>
    [JsonPropertyName("grant_types_supported")]
    public string[] GrantTypesSupported { get; set; } = [];

    /// <summary>
    /// Gets or sets the scopes supported.
    /// </summary>
    /// <value>
    /// The scopes supported.
    /// </value>
    [JsonPropertyName("scopes_supported")]
    public string[] ScopesSupported { get; set; } = [];

    /// <summary>
    /// Gets or sets the response types supported.
    /// </summary>
    /// <value>
    /// The response types supported.
    /// </value>
    [JsonPropertyName("response_types_supported")]
    public string[] ResponseTypesSupported { get; set; } = [];

    /// <summary>
    /// Gets or sets the token endpoint authentication methods supported.
    /// </summary>
    /// <value>
    /// The token endpoint authentication methods supported.
    /// </value>
    [JsonPropertyName("token_endpoint_auth_methods_supported")]
    public string[] TokenEndpointAuthMethodsSupported { get; set; } = [];

    /// <summary>
    /// Gets or sets the claims supported.
    /// </summary>
    /// <value>
    /// The claims supported.
    /// </value>
    [JsonPropertyName("claims_supported")]
    public string[] ClaimsSupported { get; set; } = [];
}
