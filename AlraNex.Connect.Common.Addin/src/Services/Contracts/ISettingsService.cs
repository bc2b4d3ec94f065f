using AlraNex.Connect.Common.Addin.Features;
using AlraNex.Connect.Common.Addin.Settings;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Provides methods and properties for managing settings in an application or connector.
/// </summary>
/// <remarks>This interface defines operations for accessing and modifying various application settings that
/// control connector behavior, including server configuration, user preferences, and feature availability.</remarks>
public interface ISettingsService
{
    /// <summary>
    /// Loads the user settings from the configuration file asynchronously or catches an exception.
    /// </summary>
    Task LoadUserSettingsAsync();

    /// <summary>
    /// True, if settings are valid.
    /// </summary>
    bool SettingsAreValid();

    /// <summary>
    /// Gets addin features.
    /// </summary>
    AddinFeatures AddinFeatures { get; }

    /// <summary>
    /// Gets a value indicating whether the specified feature is enabled.
    /// </summary>
    /// <param name="feature">The feature to check.</param>
    /// <returns><c>true</c> if the feature is enabled; otherwise, <c>false</c>.</returns>
    bool IsFeatureEnabled(Feature feature);

    /// <summary>
    /// Sets the version information in the setting file.
    /// </summary>
    /// <param name="version">The version.</param>
    Task SetVersionInSettingFileAsync(System.Version version);

    /// <summary>
    /// Sets the dont show again option in the setting file.
    /// </summary>
    /// <param name="dontShowAgain">if set to <c>true</c> [dont show again].</param>
    Task SetDontShowAgainInSettingFileAsync(bool dontShowAgain);

    /// <summary>
    /// Gets the connector identifier.
    /// </summary>
    string ConnectorId { get; }

    /// <summary>
    /// Gets the product display name.
    /// </summary>
    string ProductDisplayName { get; }

    /// <summary>
    /// Gets the name of the license.
    /// </summary>
    string LicenseName { get; }

    /// <summary>
    /// Gets the active c7 server information.
    /// </summary>
    IServerInfo ActiveServerInfo { get; set; }
}

/// <summary>
/// Provides methods and properties for managing settings in an application or connector.
/// </summary>
/// <typeparam name="TUserSettings">The type of the user settings.</typeparam>
/// <typeparam name="TServerSetting">The type of the server setting.</typeparam>
/// <remarks>This interface defines operations for accessing and modifying various application settings that
/// control connector behavior, including server configuration, user preferences, and feature availability.</remarks>
public interface ISettingsService<TUserSettings, TServerSetting> : ISettingsService
    where TUserSettings : UserSettings<TServerSetting>, new()
    where TServerSetting : class, AlraNex.Connect.Common.Settings.IServerSetting, new()
{
    /// <summary>
    /// Gets the settings.
    /// </summary>
    TUserSettings Settings { get; }

    /// <summary>
    /// Finds the name of the server by user.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="id">The server identifier.</param>
    /// <returns>The server name.</returns>
    TServerSetting FindServerById(TUserSettings settings, string id);

    /// <summary>
    /// Finds the server.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="serverUrl">The server URL.</param>
    /// <param name="alias">The alias.</param>
    /// <returns>The server.</returns>
    TServerSetting FindServerByUrlAndAlias(
        TUserSettings settings,
        string serverUrl,
        string alias);

    /// <summary>
    /// Sets the default server setting: First in the list.
    /// </summary>
    /// <param name="settings">The settings.</param>
    void SetDefaultServerAsActive(TUserSettings settings);

    /// <summary>
    /// Deletes the server information in the configuration file.
    /// </summary>
    /// <param name="server">The server.</param>
    Task DeleteServerFromSettingsAsync(TServerSetting server);

    /// <summary>
    /// Sets the server as default asynchronously
    /// </summary>
    /// <param name="server">The server.</param>
    Task SetDefaultServerAsync(TServerSetting server);

    /// <summary>
    /// Saves the server information in the configuration file.
    /// </summary>
    /// <param name="server">The server information.</param>
    Task SaveSettingsAsync(TServerSetting server);
}
