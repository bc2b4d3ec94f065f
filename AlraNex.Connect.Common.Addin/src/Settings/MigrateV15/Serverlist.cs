/*
 * One server entry in UserSettingsV15's ServerList: id, URL, alias, schema flag and credential
 * type.
 */
using Newtonsoft.Json;
using NLog;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace AlraNex.Connect.Common.Addin.Settings.MigrateV15;

public class Serverlist
{
    public string Id { get; set; }

    public string ServerUrl { get; set; }

    public string Alias { get; set; }

    public bool UseNewProjectSchema { get; set; }

    public PolarionCredentialType CredentialType { get; set; }
}
