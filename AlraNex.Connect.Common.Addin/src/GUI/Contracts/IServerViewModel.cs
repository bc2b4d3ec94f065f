namespace AlraNex.Connect.Common.Addin.GUI.Contracts;

/// <summary>
/// Represents the core server settings.
/// </summary>
public interface IServerViewModel
{
    /// <summary>
    /// True, if all data are valid.
    /// </summary>
    bool IsValid { get; }

    /// <summary>
    /// Gets or sets the server URL.
    /// </summary>
    string ServerUrl { get; set; }
}
