/*
 * Holds an access token with its refresh and identity tokens, and derives the username and expiry
 * by reading the access token as a JWT without checking its signature. SetToken, Set and the
 * TokenResponse constructor each run ExtractTokenInfo, which calls ExtractJwtInfo and copies its
 * result, so AccessTokenIsSet, Username and AccessTokenExpiresOnUtc follow the latest access
 * token. IsAccessTokenExpired compares the expiry with the current time plus a two-minute margin.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Numerics;

using Duende.IdentityModel.Client;
using AlraNex.Connect.Common.Authentication.Contracts;
using NLog;

namespace AlraNex.Connect.Common.Authentication.Configurations;

public class AccessTokenConfig : IAccessTokenConfig
{
    /// <summary>
    /// Margin in minutes by which IsAccessTokenExpired reports a token as expired before its real
    /// expiry.
    /// </summary>
    public const int TOKEN_EXPIRE_THRESHOLD_IN_MINUTES = 2;

    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public AccessTokenConfig()
    {
        Reset();
    }

    /// <summary>
    /// Copies all three tokens but parses only the access token; Reset is not called, so every
    /// derived field comes from ExtractTokenInfo.
    /// </summary>
    public AccessTokenConfig(TokenResponse tokenResponse)
    {
        AccessToken = tokenResponse.AccessToken;
        RefreshToken = tokenResponse.RefreshToken;
        IdentityToken = tokenResponse.IdentityToken;

        ExtractTokenInfo(AccessToken);
    }

    public void Reset()
    {
        AccessToken = string.Empty;
        Username = string.Empty;
        RefreshToken = string.Empty;
        IdentityToken = string.Empty;
        AccessTokenExpiresOnUtc = null;
        AccessTokenIsSet = false;
    }

    /// <summary>
    /// Clears the refresh token, so RefreshTokenIsSet turns false; IdentityToken keeps its previous
    /// value.
    /// </summary>
    public void SetToken(string accessToken)
    {
        AccessToken = accessToken;

        RefreshToken = null;

        ExtractTokenInfo(accessToken);
    }

    public void Set(string accessToken, string refreshToken)
    {
        AccessToken = accessToken;
        RefreshToken = refreshToken;

        ExtractTokenInfo(accessToken);
    }

    private void ExtractTokenInfo(string accessToken)
    {
        var jwtInfo = ExtractJwtInfo(accessToken);

        // IsValid is true only when the string was non-empty and decoded as a JWT, so an empty or
        // unreadable token leaves AccessTokenIsSet false.
        AccessTokenIsSet = jwtInfo.IsValid;

        // only set token values when token is valid, else use default values
        if (AccessTokenIsSet)
        {
            Username = jwtInfo.Username;
            AccessTokenExpiresOnUtc = jwtInfo.AccessTokenExpiresOnUtc;
        }
        else
        {
            Username = string.Empty;
            AccessTokenExpiresOnUtc = null;
        }
    }

    public string AccessToken { get; protected set; }

    public string RefreshToken { get; protected set; }

    public string IdentityToken { get; protected set; }

    public DateTime? AccessTokenExpiresOnUtc { get; protected set; }

    public bool AccessTokenIsSet { get; protected set; }

    public bool RefreshTokenIsSet => !string.IsNullOrEmpty(RefreshToken);

    public string Username { get; protected set; }

    /// <summary>
    /// Example: expiry 10:01 UTC with now 10:00 UTC gives 10:01 &lt; 10:02, so the token already
    /// counts as expired.
    /// </summary>
    public bool IsAccessTokenExpired
    {
        get
        {
            // No known expiry counts as expired, so an unset token, a failed parse or a token
            // without an exp claim all report true.
            if (AccessTokenExpiresOnUtc == null)
            {
                return true;
            }

            // Token will be refreshed TOKEN_EXPIRE_THRESHOLD_IN_MINUTES minutes earlier
            return AccessTokenExpiresOnUtc < DateTime.UtcNow.AddMinutes(TOKEN_EXPIRE_THRESHOLD_IN_MINUTES);
        }
    }

    /// <summary>
    /// Intermediate parse result whose defaults (invalid, no expiry, empty username) are what
    /// ExtractTokenInfo receives when parsing stops early.
    /// </summary>
    private record JwtInfo
    {
        public bool IsValid { get; set; }

        public DateTime? AccessTokenExpiresOnUtc { get; set; }

        public string Username { get; set; } = string.Empty;
    }

    private JwtInfo ExtractJwtInfo(string accessToken)
    {
        var jwtInfo = new JwtInfo();

        try
        {
            // Empty input returns the invalid default without logging an error.
            if (string.IsNullOrEmpty(accessToken))
            {
                return jwtInfo;
            }

            var handler = new JwtSecurityTokenHandler();
            // ReadJwtToken only decodes the token and throws on malformed input, which the catch
            // below turns into an invalid result.
            JwtSecurityToken jsonToken = handler.ReadJwtToken(accessToken);

            if (jsonToken != null)
            {
                if (jsonToken.Payload is not null)
                {
                    // Check if the token contains the "preferred_username" claim
                    if (jsonToken.Payload.TryGetValue("preferred_username", out var objectUsername))
                    {
                        // Preferred username claim was found; use its value
                        jwtInfo.Username = objectUsername?.ToString() ?? string.Empty;
                    }
                    else
                    {
                        // Falls back to the subject claim, or an empty string when that is missing
                        // too.
                        jwtInfo.Username = jsonToken?.Payload?.Sub ?? string.Empty;
                    }
                }

                DateTime? expires = jsonToken?.ValidTo;

                // ValidTo yields DateTime.MinValue when the token has no exp claim; the expiry
                // then stays null, which IsAccessTokenExpired treats as expired.
                if (expires != DateTime.MinValue)
                {
                    jwtInfo.AccessTokenExpiresOnUtc = jsonToken?.ValidTo;
                }

                jwtInfo.IsValid = true;
            }
        }
        catch (Exception ex)
        {
            // IsValid is still false here, so ExtractTokenInfo clears Username and expiry as well.
            _logger.Error(ex, "Error parsing accesstoken");

            jwtInfo.AccessTokenExpiresOnUtc = null;
            jwtInfo.Username = string.Empty;
        }

        return jwtInfo;
    }
}
