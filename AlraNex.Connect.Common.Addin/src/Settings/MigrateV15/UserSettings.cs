/*
 * Models the V15 user settings shape, holding a server array, a default server, display and API
 * options, and a nested block of wait times in seconds.
 */
using Newtonsoft.Json;
using NLog;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace AlraNex.Connect.Common.Addin.Settings.MigrateV15;

public class UserSettingsV15
{
    public Serverlist[] ServerList { get; set; }
    public string DefaultServer { get; set; }
    public bool WriteNavigationLinks { get; set; }
    public string PolarionItemUrlTemplate { get; set; }
    public bool UseSuspectedFlagOnConnectors { get; set; }
    /// <summary>
    /// Serializers bind this property by its exact name, so renaming it changes which stored key it
    /// reads.
    /// </summary>
    public int ApiTimoutInMinutes { get; set; }
    public int PageSize { get; set; }
    public Customtimeouts CustomTimeouts { get; set; }
    public bool SuppressUpdateAvailableInfo { get; set; }
    public string DiagramImageFileExtension { get; set; }
}

public class Customtimeouts
{
    public int SecondsToWaitBeforeSuccessMessage { get; set; }
    public int SecondsToWaitAfterSuccessMessage { get; set; }
    public int SecondsToWaitBeforeRefresh { get; set; }
}
