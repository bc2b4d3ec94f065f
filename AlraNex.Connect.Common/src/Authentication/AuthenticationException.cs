/*
 * Exception type for authentication failures; the provider throws it when OpenID Connect settings
 * are incomplete or when no access token can be obtained.
 */
namespace AlraNex.Connect.Common.Authentication;

public class AuthenticationException : Exception
{    
    public AuthenticationException() : base()
    {
    }

    public AuthenticationException(string message) : base(message)
    {
    }

    public AuthenticationException(string message, Exception inner) : base(message, inner) { }
}
