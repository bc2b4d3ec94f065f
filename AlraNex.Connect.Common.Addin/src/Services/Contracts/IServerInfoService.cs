using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Settings;
using Nito.AsyncEx;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Defines the connector specific detail for server information.
/// </summary>
public interface IServerInfo
{
    /// <summary>
    /// Gets the server.
    /// </summary>
    ServerSetting Server { get; }

    /// <summary>
    /// Gets a value indicating whether the server is a supported version.
    /// </summary>
    bool IsSupportedVersion { get; }

    /// <summary>
    /// Gets a value indicating whether this instance is valid.
    /// </summary>
    bool IsValid { get; }

    /// <summary>
    /// Gets the server message.
    /// </summary>
    string ServerMessage { get; }

    /// <summary>
    /// Gets the server version.
    /// </summary>
    ServerVersion ServerVersion { get; }

    /// <summary>
    /// Gets a value indicating whether a help page link should be shown.
    /// </summary>
    bool ShowHelpPageLink { get; }

    /// <summary>
    /// Gets the help page URI.
    /// </summary>
    string HelpPageUri { get; }

    /// <summary>
    /// Gets a value indicating whether an overriden version should be presented to the user.
    /// </summary>
    bool UseOverridenVersion { get; }
}

/// <summary>
/// Defines the contract for a server information service with the specific details for the update information.
/// </summary>
/// <typeparam name="TServerInfo">The type of the <see cref="IServerInfo"/></typeparam>
public interface IServerInfoService<TServerInfo> 
    where TServerInfo : class, IServerInfo
{
    /// <summary>
    /// Gets the active server information.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    TServerInfo ActiveServerInfo { get; }

    /// <summary>
    /// Gets the update event.
    /// </summary>
    AsyncManualResetEvent UpdateEvent { get; }
}

/// <summary>
/// Defines the contract for a server information service with the specific details for the update information.
/// </summary>
/// <typeparam name="TServerSetting">The type of the <see cref="AlraNex.Connect.Common.Settings.IServerSetting"/></typeparam>
/// <typeparam name="TServerInfo">The type of the <see cref="IServerInfo"/></typeparam>
public interface IServerInfoService<TServerSetting, TServerInfo> : IServerInfoService<TServerInfo>
    where TServerSetting : class, AlraNex.Connect.Common.Settings.IServerSetting, new() 
    where TServerInfo : class, IServerInfo
{
    /// <summary>
    /// Communication via JSON deserialize "Polarion server check"
    /// </summary>
    /// <param name="server">The server.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <returns>The polarion server object.</returns>
    Task<TServerInfo> GetServerInfoAsync(TServerSetting server, CancellationToken cancellationToken = default);

    /// <summary>
    /// Gets the active server setting.
    /// </summary>
    TServerSetting ActiveServer { get; }
}
