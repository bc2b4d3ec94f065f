/*
 * Holds the user's persisted settings for one server type: the server list, the active server, and
 * diagram, mapping, concurrency, rate-limit and what's-new options. ActiveServer is not
 * serialized, and setting it fires ActiveServerChanged only when the value actually changes.
 * TransferSettings copies another instance's values into this one in place, and the credential
 * methods move secrets between the credential store and the servers held in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlraNex.Connect.Common.ApiConnector.Settings.Credentials;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Settings;
using Newtonsoft.Json;
using NLog;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace AlraNex.Connect.Common.Addin.Settings;

/// <summary>
/// Settings that are configurable by the user and can be persisted.
/// </summary>
public class UserSettings<TServerSetting> where TServerSetting : IServerSetting, new()
{
    private TServerSetting _activeServer;

    public event EventHandler ActiveServerChanged;

    public List<TServerSetting> ServerList { get; set; } = new();

    [Newtonsoft.Json.JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public TServerSetting ActiveServer
    {
        get => _activeServer;
        set
        {
            // Static object.Equals treats null-to-null as equal, and otherwise compares using
            // TServerSetting's Equals, so reassigning an equal server raises no event.
            if (!Equals(_activeServer, value))
            {
                _activeServer = value;
                ActiveServerChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public string DefaultServer { get; set; }

    /// <summary>
    ///     Determine if notifications shall be displayed in the UI even being notified via console.
    ///     Setting is to be configured via configuration file, e.g., within the RTC AddIn.
    /// </summary>
    public bool SuppressUpdateAvailableInfo { get; set; }

    public string DiagramImageFileExtension { get; set; } = "png";

    public bool DiagramEncodingEnabled { get; set; } = true;

    public bool UseSuspectedFlagOnConnectors { get; set; } = true;

    public MappingUserConfiguration Mapping { get; set; } = new();


    /// <summary>
    ///     Maximum concurrent tasks that can run while importing/exporting work items.
    /// </summary>
    public int MaxConcurrentTasks { get; set; } = 8;

    /// <summary>
    ///     Current path where mapping files are stored (either default or non-default)
    /// </summary>
    public string MappingPath { get; internal set; } = string.Empty;

    public Version InstalledVersion { get; set; } = new Version();

    public bool DontShowWhatsNewAgainForCurrentVersion { get; set; }

    public bool NeverShowWhatsNew { get; set; }

    public ApiRateLimit RateLimit { get; set; } = new ApiRateLimit();

    public UserSettings()
    {
        Mapping = new MappingUserConfiguration();
    }

    public virtual void TransferSettings(UserSettings<TServerSetting> settingsToCopy)
    {
        // Mapping and RateLimit are assigned by reference, so this instance and the source then
        // share those objects and edits to one show in the other.
        DefaultServer = settingsToCopy.DefaultServer;
        DiagramImageFileExtension = settingsToCopy.DiagramImageFileExtension;
        DiagramEncodingEnabled = settingsToCopy.DiagramEncodingEnabled;
        DontShowWhatsNewAgainForCurrentVersion = settingsToCopy.DontShowWhatsNewAgainForCurrentVersion;
        InstalledVersion = settingsToCopy.InstalledVersion;
        Mapping = settingsToCopy.Mapping;
        MappingPath = settingsToCopy.MappingPath;
        MaxConcurrentTasks = settingsToCopy.MaxConcurrentTasks;
        NeverShowWhatsNew = settingsToCopy.NeverShowWhatsNew;
        RateLimit = settingsToCopy.RateLimit;
        // The list is cleared and refilled instead of replaced, so anyone holding this ServerList
        // reference sees the new entries. ActiveServer is not copied and ActiveServerChanged does
        // not fire.
        ServerList.Clear();
        foreach (var server in settingsToCopy.ServerList)
        {
            ServerList.Add(server);
        }
        SuppressUpdateAvailableInfo = settingsToCopy.SuppressUpdateAvailableInfo;
        UseSuspectedFlagOnConnectors = settingsToCopy.UseSuspectedFlagOnConnectors;
    }

    public void SetMappingPath(string mappingPath)
    {
        // Null, empty or nonexistent directories are ignored silently, keeping the previous
        // MappingPath.
        if (string.IsNullOrEmpty(mappingPath) || !Directory.Exists(mappingPath))
        {
            return;
        }

        MappingPath = mappingPath;
    }

    /// <summary>
    /// Clears the passwords held in memory; the credentials stay in the credential store.
    /// </summary>
    public void EraseAllPasswords()
    {
        foreach (var server in ServerList)
        {
            // Each username is kept and only the secret is blanked; a null credential object is
            // skipped by the null-conditional call.
            server.UsernameCredentials?.Set(server.UsernameCredentials.Username, string.Empty);
            server.AccessTokenCredentials?.Set(server.AccessTokenCredentials.Username, string.Empty);
        }
    }

    internal void ShowServerCredentialWarnings()
    {
        var logger = LogManager.GetCurrentClassLogger();
        foreach (var server in ServerList)
        {
            // Looks up the store by CredentialManagerId, or by server URL when that is empty.
            var credentials = server.FromCredentialManager();
            // An empty stored username is treated as missing: only a warning is logged and the
            // server's credentials stay unchanged.
            if (string.IsNullOrEmpty(credentials.Username))
            {
                logger.Warn($"No credentials found for Settings.Server url '{server.ServerUrl}'.");
                continue;
            }

            // Username/password and API credentials share UsernameCredentials; OpenID and other
            // types take nothing from the store here.
            switch (server.AuthenticationType)
            {
                case AuthenticationType.UsernameAndPassword:
                case AuthenticationType.ApiCredential:
                    server.UsernameCredentials.Set(credentials.Username, credentials.Password);
                    break;
                case AuthenticationType.AccessToken:
                    server.AccessTokenCredentials.Set(credentials.Username, credentials.Password);
                    break;
            }
        }
    }
}
