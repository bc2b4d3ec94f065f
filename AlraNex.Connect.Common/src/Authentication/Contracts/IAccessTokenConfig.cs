/*
 * Read view of a parsed access token and its refresh token; SetToken stores a token alone, while
 * Set also stores a refresh token.
 */
using AlraNex.Connect.Common.Authentication.Configurations;

namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface IAccessTokenConfig : ICredentialConfig
{
    string Username { get; }

    string AccessToken { get; }

    DateTime? AccessTokenExpiresOnUtc { get; }

    bool AccessTokenIsSet { get; }

    void SetToken(string accessToken);

    void Set(string accessToken, string refreshToken);

    string RefreshToken { get; }
}
