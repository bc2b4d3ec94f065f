/*
 * Holds a client id and secret plus the token obtained with them; Reset empties both and creates a
 * fresh token, while Set replaces the pair and leaves the token alone.
 */
using AlraNex.Connect.Common.Authentication.Contracts;

namespace AlraNex.Connect.Common.Authentication.Configurations;

public class ApiCredentialConfig : IApiCredentialConfig
{
    public ApiCredentialConfig()
    {
        Reset();
    }

    public string ClientId { get; protected set; }

    public string ClientSecret { get; protected set; }

    /// <summary>
    /// Excluded from System.Text.Json output and, through its backing field, from binary
    /// serialization, so saved credentials carry no token.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    [field: NonSerialized]
    public AccessTokenConfig Token { get; set; }

    public void Reset()
    {
        ClientId = string.Empty;
        ClientSecret = string.Empty;
        Token = new AccessTokenConfig();
    }

    public void Set(string clientId, string clientSecret)
    {
        this.ClientId = clientId;
        this.ClientSecret = clientSecret;
    }
}
