/*
 * Keeps one in-memory user settings object and a JSON settings file in step, for a list of server
 * entries with a default and an active server. LoadUserSettingsAsync fills the in-memory object
 * from the file, or writes defaults when no file exists. The public mutators (save, delete, set
 * default) each re-read the file into a fresh object, change it, and write it back through
 * SaveToFileAsync. They then apply the same change to the in-memory object. A saved server's
 * credentials are passed to the Windows Credential Manager, and derived classes can hook
 * migration, upgrade and validation.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using AlraNex.Connect.Common.Addin.Authentication;
using AlraNex.Connect.Common.Addin.Features;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Settings;

using Newtonsoft.Json;

using Nito.AsyncEx;

using NLog;

namespace AlraNex.Connect.Common.Addin.Services;

/// <summary>
/// Base class for a specific add-in's settings. The new() constraints let it create empty settings
/// and server objects, and IServerSetting supplies the id, URL, alias and credential members used
/// below.
/// </summary>
public abstract class SettingsService<TUserSettings, TServerSetting> : ISettingsService<TUserSettings, TServerSetting>
    where TUserSettings : UserSettings<TServerSetting>, new()
    where TServerSetting : class, IServerSetting, new()
{
    /// <summary>
    /// Held only around serializing and writing the file in SaveToFileAsync. Nito AsyncLock is not
    /// reentrant, so code already holding it must not call SaveToFileAsync.
    /// </summary>
    private readonly AsyncLock _userSettingsLock;
    /// <summary>
    /// Serializes whole LoadUserSettingsAsync runs only and does not block saves. A load that
    /// writes defaults takes _userSettingsLock inside it, which is a different lock.
    /// </summary>
    private readonly AsyncLock _loadSettingsLock;

    /// <summary>
    /// The single in-memory settings instance is never replaced. Loading copies values into it with
    /// TransferSettings, so callers holding Settings see the changes.
    /// </summary>
    protected readonly TUserSettings _userSettings;
    protected readonly IPathProviderService _pathProviderService;
    protected readonly IEaOutputService _eaOutput;

    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Stored and returned as given; nothing here links it to the ActiveServer of the settings.
    /// </summary>
    private IServerInfo _activeServerInfo;
    private AddinFeatures _addinFeatures;
    private readonly string _connectorId;
    private readonly string _productDisplayName;
    private readonly string _licenseName;

    /// <summary>
    /// The connector id, display name and license name are read once here and not refreshed
    /// afterwards.
    /// </summary>
    public SettingsService(IPathProviderService pathProviderService, INameAndLinkService nameAndLinkService, IEaOutputService eaOutput)
    {
        _userSettings = new TUserSettings();
        AddinFeatures = new AddinFeatures();
        _userSettingsLock = new AsyncLock();
        _loadSettingsLock = new AsyncLock();
        _connectorId = nameAndLinkService.ConnectorId;
        _productDisplayName = nameAndLinkService.ProductDisplayName;
        _licenseName = nameAndLinkService.LicenseName;
        _pathProviderService = pathProviderService;
        _eaOutput = eaOutput;
    }

    public TUserSettings Settings => _userSettings;

    public IServerInfo ActiveServerInfo
    {
        get => _activeServerInfo;
        set => _activeServerInfo = value;
    }

    public AddinFeatures AddinFeatures
    {
        get => _addinFeatures;
        private set => _addinFeatures = value;
    }

    public bool IsFeatureEnabled(Feature feature)
    {
        return AddinFeatures.IsActive(feature);
    }

    public string ConnectorId => _connectorId;

    public string ProductDisplayName => _productDisplayName;

    public string LicenseName => _licenseName;

    public async Task LoadUserSettingsAsync()
    {
        using (await _loadSettingsLock.LockAsync().ConfigureAwait(false))
        {
            // The outer catch logs and swallows, so a failed load never reaches the caller. It
            // also catches a failing rename or a failing default write.
            try
            {
                _logger.Info("LoadUserSettingsAsync() - Search for settings file '" + _pathProviderService.UserSettingsFile + "'");
                if (File.Exists(_pathProviderService.UserSettingsFile))
                {
                    _logger.Info("LoadUserSettingsAsync() - file found, load settings...");

                    // Any exception from reading the JSON, migration, URL trimming, validation or
                    // upgrade sets the whole settings file aside. SettingsAreValid returning false
                    // does not count as a failure here.
                    try
                    {
                        // TransferSettings runs inside this call before migration and validation.
                        // If a later step throws, the in-memory settings keep the values already
                        // copied while the file is renamed away.
                        var jSonText = await LoadSettingsFromFileAsync();
                        await MigrateSettingsJsonIsNecessaryAsync(jSonText);

                        // Trims every server URL, turning null into empty, so the later lookups by
                        // URL compare trimmed strings.
                        EncodeAllServerUrls(_userSettings);
                        _userSettings.EraseAllPasswords();
                        // Besides returning a result, this may set ActiveServer from DefaultServer
                        // and fill an empty MappingPath, so the upgrade hook sees those changes.
                        SettingsAreValid(_userSettings);
                        await UpgradeSettingsAsync(_userSettings);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "LoadUserSettingsAsync() - Error loading settings. Possibly malformed JSON. Creating new default settings.");
                        // The ticks suffix makes each set-aside name unique, as in "<settings
                        // file>_<ticks>.renamed". This load writes nothing new; the next load
                        // finds no file and writes defaults.
                        var renamedFile = $"{_pathProviderService.UserSettingsFile}_{DateTime.Now.Ticks}.renamed";
                        File.Move(_pathProviderService.UserSettingsFile, renamedFile);
                        _logger.Info("Renamed broken settings file to " + renamedFile + ". No settings found. ");
                    }
                }
                else
                {
                    _logger.Info("LoadUserSettingsAsync() - No settings found. Creating new default settings.");
                    // With no file, the freshly constructed defaults are written so later mutators
                    // find a file to re-read.
                    await SaveToFileAsync(_userSettings);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "LoadUserSettingsAsync() - error happened.");
            }
        }
    }

    /// <summary>
    /// Hook for derived classes that receives the raw JSON after it has already been transferred
    /// into the in-memory settings. The base returns false and changes nothing.
    /// </summary>
    protected virtual Task<bool> MigrateSettingsJsonIsNecessaryAsync(string jsonText)
    {
        return Task.FromResult(false);
    }

    /// <summary>
    /// Reads and deserializes the whole file, copies it into the single in-memory object, and
    /// returns the raw text for the migration hook. Read and deserialization errors propagate to
    /// the caller.
    /// </summary>
    protected async Task<string> LoadSettingsFromFileAsync()
    {
        string json = await File.ReadAllTextAsync(_pathProviderService.UserSettingsFile);
        var loadedSettings = JsonConvert.DeserializeObject<TUserSettings>(json);
        _userSettings.TransferSettings(loadedSettings);
        return json;
    }

    private void EncodeAllServerUrls(TUserSettings userSettings)
    {
        // Mutates the passed object in place. SaveToFileAsync also calls it, so the object being
        // saved is changed too.
        foreach (var serverSetting in userSettings.ServerList)
        {
            serverSetting.ServerUrl = (serverSetting.ServerUrl?.Trim()) ?? string.Empty;
        }
    }

    /// <summary>
    /// Upgrade hook, called last during a load, after validation; the base does nothing.
    /// </summary>
    protected virtual Task UpgradeSettingsAsync(TUserSettings userSettings)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// The order is: default the alias, update the file, update memory, then store credentials.
    /// Because the credential switch comes last, an unsupported type throws only after both the
    /// file and memory already hold the server.
    /// </summary>
    public async Task SaveSettingsAsync(TServerSetting server)
    {
        // An empty or whitespace alias takes the URL string as its value.
        if (string.IsNullOrWhiteSpace(server.Alias))
        {
            server.Alias = server.ServerUrl;
        }

        TUserSettings settings;
        // The file's own contents, not the in-memory object, are the base for the write, so the
        // file ends up as its previous entries plus this server. This read happens outside
        // _userSettingsLock.
        if (File.Exists(_pathProviderService.UserSettingsFile))
        {
            _logger.Debug($"Loading settings for update from {_pathProviderService.UserSettingsFile}.");
            settings = JsonConvert.DeserializeObject<TUserSettings>(File.ReadAllText(_pathProviderService.UserSettingsFile));
            UpdateServerSettings(settings, server);
        }
        else
        {
            _logger.Debug($"No settings found. Creating new default settings.");
            // A brand-new file gets this server as its only entry and its default.
            settings = new TUserSettings();
            _logger.Debug($"Add new server {server.ServerUrl}.");
            settings.ServerList.Add(server);
            settings.DefaultServer = server.Id;
        }

        await SaveToFileAsync(settings);

        // The same replace-or-add runs on the in-memory list, which then holds the caller's server
        // instance itself.
        UpdateServerSettings(_userSettings, server);

        switch (server.AuthenticationType)
        {
            case AuthenticationType.UsernameAndPassword:
            case AuthenticationType.UsernamePasswordOfAddin:
                var username = string.IsNullOrEmpty(server.UsernameCredentials.Username) ? "" : server.UsernameCredentials.Username;
                var password = string.IsNullOrEmpty(server.UsernameCredentials.Password) ? "" : server.UsernameCredentials.Password;
                // A null or empty password skips the credential store call; the username falls
                // back to "" when empty.
                if (password != "")
                {
                    CredentialStore.SaveToWindowsCredentialManager(username, password, server.CredentialManagerId);
                }
                break;
            case AuthenticationType.AccessToken:
                username = string.IsNullOrEmpty(server.AccessTokenCredentials.Username) ? "" : server.AccessTokenCredentials.Username;
                password = string.IsNullOrEmpty(server.AccessTokenCredentials.Password) ? "" : server.AccessTokenCredentials.Password;
                if (password != "")
                {
                    CredentialStore.SaveToWindowsCredentialManager(username, password, server.CredentialManagerId);
                }
                break;
            case AuthenticationType.AnonymousAccess:
                break;
            default:
                // Reached for any other value, after the file and in-memory lists have already
                // been updated.
                throw new NotSupportedException($"AuthenticationType {server.AuthenticationType}");
        }
    }

    /// <summary>
    /// Removes by id from the file, if present, and from memory, then deletes the credential entry
    /// keyed by the server URL.
    /// </summary>
    public async Task DeleteServerFromSettingsAsync(TServerSetting server)
    {
        var id = server.Id;
        if (File.Exists(_pathProviderService.UserSettingsFile))
        {
            _logger.Debug($"Loading settings for delete from {_pathProviderService.UserSettingsFile}.");
            var settings = JsonConvert.DeserializeObject<TUserSettings>(File.ReadAllText(_pathProviderService.UserSettingsFile));

            // When the id is not in the file, the file is left unwritten, but the in-memory
            // removal below still runs.
            var existingServer = FindServerById(settings, id);
            if (existingServer == null)
            {
                _logger.Debug($"Server with id {id} not found. Nothing to delete.");
            }
            else
            {
                _logger.Debug($"Removing server with id {id}.");
                RemoveServerFromSettings(settings, id);
                await SaveToFileAsync(settings);
            }
        }
        else
        {
            _logger.Debug($"No settings found. Nothing to delete.");
        }

        RemoveServerFromSettings(_userSettings, id);
        CredentialStore.DeleteWindowsCredentialManager(server.ServerUrl);
    }

    /// <summary>
    /// Sets the default in the file, then in memory, then resolves the in-memory ActiveServer from
    /// the new default. The file copy's ActiveServer is not resolved here.
    /// </summary>
    public async Task SetDefaultServerAsync(TServerSetting server)
    {
        if (File.Exists(_pathProviderService.UserSettingsFile))
        {
            _logger.Debug($"Loading settings for setting default server from {_pathProviderService.UserSettingsFile}.");
            var settings = JsonConvert.DeserializeObject<TUserSettings>(File.ReadAllText(_pathProviderService.UserSettingsFile));
            SetDefaultServer(server, settings);
            await SaveToFileAsync(settings);
        }
        else
        {
            _logger.Debug("No settings found.");
        }

        SetDefaultServer(server, _userSettings);

        SetDefaultServerAsActive(_userSettings);
    }

    /// <summary>
    /// Writes only when ApplicationDataFolder exists; otherwise it returns without writing and
    /// without error. Errors are logged and rethrown to the caller.
    /// </summary>
    protected async Task SaveToFileAsync(TUserSettings settings)
    {
        try
        {
            _logger.Info($"SaveUserSettingsAsync() - save settings to {_pathProviderService.UserSettingsFile}.");

            using (await _userSettingsLock.LockAsync().ConfigureAwait(false))
            {
                // Trimming inside the lock mutates the caller's object, including _userSettings
                // when that is passed.
                EncodeAllServerUrls(settings);

                if (Directory.Exists(_pathProviderService.ApplicationDataFolder))
                {
                    // Null properties are left out of the JSON, and the output is indented.
                    var serializeSettings = new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        Formatting = Formatting.Indented
                    };
                    var json = JsonConvert.SerializeObject(settings, serializeSettings);
                    await File.WriteAllTextAsync(_pathProviderService.UserSettingsFile, json);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "SaveUserSettingsAsync() - Error saving user settings");
            throw;
        }
        finally
        {
            _logger.Info("SaveUserSettingsAsync() - exit.");
        }
    }

    public async Task SetVersionInSettingFileAsync(Version version)
    {
        try
        {
            // Writes only when the version changes, and a null stored version counts as a change.
            // Exceptions rethrown by the save are logged and swallowed here.
            if (Settings.InstalledVersion == null || !Settings.InstalledVersion.Equals(version))
            {
                Settings.InstalledVersion = version;
                await SaveToFileAsync(Settings);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error set version in settings");
        }
    }

    public async Task SetDontShowAgainInSettingFileAsync(bool dontShowAgain)
    {
        try
        {
            // Saves only on change, as above; errors are logged, not rethrown.
            if (Settings.DontShowWhatsNewAgainForCurrentVersion != dontShowAgain)
            {
                Settings.DontShowWhatsNewAgainForCurrentVersion = dontShowAgain;
                await SaveToFileAsync(Settings);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error set version in settings");
        }
    }

    /// <summary>
    /// Replaces or adds by id, keeping list order. For example, list [A, B] with B' carrying B's id
    /// gives [A, B'], while a new C gives [A, B, C]. The default is set only when none exists, so
    /// the first saved server becomes the default.
    /// </summary>
    private void UpdateServerSettings(TUserSettings settings, TServerSetting server)
    {
        var existingServer = FindServerById(settings, server.Id);
        if (existingServer == null)
        {
            _logger.Debug($"Server with id  {server.Id} not found. Add new server {server.ServerUrl}.");
            settings.ServerList.Add(server);
        }
        else
        {
            _logger.Debug($"Updating server with id {server.Id}.");
            var indexOfServer = settings.ServerList.IndexOf(existingServer);
            settings.ServerList[indexOfServer] = server;
        }

        if (string.IsNullOrEmpty(settings.DefaultServer))
        {
            settings.DefaultServer = server.Id;
        }
    }

    /// <summary>
    /// Clears DefaultServer to "" when the removed entry was the default. ActiveServer is left as
    /// it was, so it can still point at the removed object.
    /// </summary>
    private void RemoveServerFromSettings(TUserSettings settings, string idToBeRemoved)
    {
        var existingServer = FindServerById(settings, idToBeRemoved);
        if (existingServer != null)
        {
            var indexOfServer = settings.ServerList.IndexOf(existingServer);
            settings.ServerList.RemoveAt(indexOfServer);
            if (settings.DefaultServer == existingServer.Id)
            {
                settings.DefaultServer = "";
            }
        }
    }

    /// <summary>
    /// Adds the server if its id is missing, then makes its id the default. An existing entry with
    /// that id is not replaced by the passed object.
    /// </summary>
    private void SetDefaultServer(TServerSetting server, TUserSettings settings)
    {
        var existingServer = FindServerById(settings, server.Id);
        if (existingServer == null)
        {
            _logger.Debug($"Server with id {server.Id} ({server.ServerUrl}) not found. Adding server.");
            settings.ServerList.Add(server);
        }

        _logger.Debug($"Setting server with url/id '{server.ServerUrl}'/{server.Id} as default.");
        settings.DefaultServer = server.Id;
    }

    /// <summary>
    /// Uses exact, case-sensitive string comparison. Stored URLs are trimmed on load and save but
    /// the argument is not, so an argument with trailing spaces finds nothing and null is returned.
    /// </summary>
    public TServerSetting FindServerByUrl(TUserSettings settings, string serverUrl)
    {
        var encodedUrl = serverUrl;
        return settings.ServerList.FirstOrDefault(x => x.ServerUrl == encodedUrl);
    }

    public TServerSetting FindServerByUrlAndAlias(TUserSettings settings, string serverUrl, string alias)
    {
        var encodedUrl = serverUrl;
        return settings.ServerList.FirstOrDefault(x => x.ServerUrl == encodedUrl && x.Alias == alias);
    }

    /// <summary>
    /// The first match wins, so duplicate ids resolve to the earliest entry; returns null if none
    /// match.
    /// </summary>
    public TServerSetting FindServerById(TUserSettings settings, string id)
    {
        return settings.ServerList.FirstOrDefault(x => x.Id == id);
    }

    public void SetDefaultServerAsActive(TUserSettings settings)
    {
        // Sets ActiveServer to null when DefaultServer matches no entry, including when
        // DefaultServer is empty.
        settings.ActiveServer = FindServerById(settings, settings.DefaultServer);
    }

    public bool SettingsAreValid()
    {
        return SettingsAreValid(Settings);
    }

    /// <summary>
    /// Checks run in order, and the first failure writes its message to both the log and _eaOutput
    /// and returns false, skipping later side effects.
    /// </summary>
    protected virtual bool SettingsAreValid(TUserSettings settings)
    {
        var logger = LogManager.GetCurrentClassLogger();

        logger.Info("Validating user settings");

        if (string.IsNullOrEmpty(settings.DefaultServer))
        {
            logger.Warn("No default Settings.Server selected.");
            _eaOutput.WriteOutput("No default Settings.Server selected.");
            return false;
        }

        // An unset ActiveServer is first resolved from DefaultServer. For example, DefaultServer
        // "x" with no entry of id "x" leaves it null and fails here.
        if (settings.ActiveServer == null)
        {
            SetDefaultServerAsActive(settings);
            if (settings.ActiveServer == null)
            {
                logger.Warn("No Settings.Server configuration found for selected Settings.Server.");
                _eaOutput.WriteOutput("No Settings.Server configuration found for selected Settings.Server.");
                return false;
            }
        }

        // A previously set ActiveServer that no longer matches DefaultServer fails here rather
        // than being re-resolved.
        if (settings.ActiveServer.Id != settings.DefaultServer)
        {
            logger.Warn("Default Settings.Server " + settings.DefaultServer + " is not active.");
            _eaOutput.WriteOutput("Default Settings.Server is not active.");
            return false;
        }

        // For OpenID Connect, a well-known URL alone is enough; without it, both the authorization
        // and token endpoint URLs are needed. A non-whitespace ClientId is required in both cases.
        if (settings.ActiveServer.UseOpenIdConnect == true)
        {
            if (string.IsNullOrEmpty(settings.ActiveServer.OpenIdConnect?.WellKnownEndpointUrl))
            {
                if (string.IsNullOrEmpty(settings.ActiveServer.OpenIdConnect?.AuthorizationEndpointUrl)
                    || string.IsNullOrEmpty(settings.ActiveServer.OpenIdConnect?.TokenEndpointUrl))
                {
                    logger.Warn("No well-known url and no AuthorizationEndpoint Url / TokenEndpoint Url configured.");
                    _eaOutput.WriteOutput("No well-known url and no AuthorizationEndpoint Url / TokenEndpoint Url configured.");
                    return false;
                }
            }

            if (string.IsNullOrWhiteSpace(settings.ActiveServer.OpenIdConnect?.ClientId))
            {
                logger.Warn("Client is empty and not set to auto resolve.");
                _eaOutput.WriteOutput("Client is empty and not set to auto resolve.");
                return false;
            }
        }

        // An empty mapping path is filled with a path under the common application data folder
        // ending in the application folder and "mapping". This happens only when every earlier
        // check passed.
        if (string.IsNullOrEmpty(settings.MappingPath))
        {
            settings.MappingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MelteBex", _pathProviderService.ApplicationFolder, "mapping");
        }

        return true;
    }
}
