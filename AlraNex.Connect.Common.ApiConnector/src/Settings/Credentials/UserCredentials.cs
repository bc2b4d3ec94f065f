using AlraNex.Connect.Common.Authentication.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Settings.Credentials;

/// <summary>
/// Holds plain strings in memory; both start as empty strings, never null, until something sets
/// them.
/// </summary>
public class UserCredentials : IUserNameConfig, ICredentialConfig
{
    private string _username = "";
    private string _password = "";

    /// <summary>
    /// Gets or sets the username for authentication.
    /// </summary>
    public string Username
    {
        get => _username;
        set => _username = value;
    }

    /// <summary>
    /// Gets or sets the password for authentication.
    /// </summary>
    public string Password
    {
        get => _password;
        set => _password = value;
    }

    /// <summary>
    /// Resets both username and password to empty strings.
    /// </summary>
    public void Reset()
    {
        // Sets empty strings rather than null, so readers can test length without first checking
        // for null.
        Username = string.Empty;
        Password = string.Empty;
    }

    /// <summary>
    /// Sets the username and password at the same time.
    /// </summary>
    /// <param name="username">The username to set</param>
    /// <param name="password">The password to set</param>
    public void Set(string username, string password)
    {
        Username = username;
        Password = password;
    }
}
