namespace AlraNex.Connect.Common.Addin.Contract;

/// <summary>
/// Defines an interface for establishing and managing connections to a server, 
/// including configuration for web access.
/// </summary>
/// <remarks>Implementations of this interface are responsible for providing the necessary details to connect to a
/// server and for indicating whether a new project schema is used. This interface can be used in applications that need
/// to interact with different server environments and project configurations in a unified way.</remarks>
public interface IServerConnection
{
    /// <summary>
    /// true, if new schema is used for project/package naming.
    /// </summary>
    bool UseNewProjectSchema { get; }

    /// <summary>
    /// Gets or sets the URL of the web UI.
    /// </summary>
    string WebUrl { get; set; }
}
