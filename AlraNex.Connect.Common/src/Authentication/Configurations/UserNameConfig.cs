/*
 * Holds a username and password that start empty; Reset clears both and Set stores both exactly as
 * given, including null or empty values.
 */
using AlraNex.Connect.Common.Authentication.Contracts;

namespace AlraNex.Connect.Common.Authentication.Configurations;

public class UserNameConfig : IUserNameConfig
{
    public UserNameConfig()
    {
        Reset();
    }

    public string Username { get; set; }

    public string Password { get; set; }

    public void Reset()
    {
        Username = string.Empty;
        Password = string.Empty;
    }

    public void Set(string username, string password)
    {
        Username = username;
        Password = password;
    }
}
