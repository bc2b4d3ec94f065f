namespace AlraNex.Connect.Common.Addin.GUI.Contracts;

/// <summary>
/// Represents the credential settings for the server </summary>
public interface ICredentialViewModel : IServerViewModel
{
    /// <summary>
    /// Gets or sets the user secret which will be used to connect to an external service.
    /// </summary>
    string UserSecret { get; set; }

    /// <summary>
    /// Gets or sets the username which will be used to connect to an external service.
    /// </summary>
    string Username { get; set; }
}
