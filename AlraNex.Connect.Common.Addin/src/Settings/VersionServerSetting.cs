/*
 * Extends ServerSetting with an optional server version override, empty by default.
 */
using Newtonsoft.Json;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace AlraNex.Connect.Common.Addin.Settings;

public abstract class VersionServerSetting : ServerSetting
{
    public string OverrideServerVersion { get; set; } = string.Empty;
}
