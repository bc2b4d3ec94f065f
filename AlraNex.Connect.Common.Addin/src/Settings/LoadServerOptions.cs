/*
 * Bundles the connection, package configuration and authentication settings needed to load a
 * server, plus a flag marking an export.
 */
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Settings;

namespace AlraNex.Connect.Common.Addin.Settings;

public class LoadServerOptions
{
    public IApiSetting ConnectionSettings { get; set; }

    public IPackageConfiguration PackageConfig { get; set; }

    public IServerAuthentication AuthenticationSettings { get; set; }

    public bool IsExport { get; set; }
}
