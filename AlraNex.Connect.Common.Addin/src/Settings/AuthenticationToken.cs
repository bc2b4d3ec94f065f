/*
 * Converts an OpenID token response into a stored token set, turning the relative expiry into an
 * absolute UTC time.
 */
using System;
using Duende.IdentityModel.Client;

namespace AlraNex.Connect.Common.Addin.Settings;

public class AuthenticationToken
{
    public AccessToken AccessToken { get; set; }

    public string RefreshToken { get; set; }

    public string IdentityToken { get; set; }

    public static AuthenticationToken Create(TokenResponse tokenResponse)
    {
        return new AuthenticationToken
        {
            AccessToken = new AccessToken
            {
                Token = tokenResponse.AccessToken,
                ValidUntil = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn)
            },
            RefreshToken = tokenResponse.RefreshToken,
            IdentityToken = tokenResponse.IdentityToken
        };
    }
}
