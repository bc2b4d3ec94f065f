using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts.Types;

namespace AlraNex.Connect.Codebeamer.Addin;

/// <summary>
/// A Codebeamer server in the user settings; a version set in OverrideServerVersion stands for the server's.
/// </summary>
public class CodebeamerServerSetting : VersionServerSetting
{
}

public class CodebeamerUserSettings : UserSettings<CodebeamerServerSetting>
{
}

/// <summary>
/// The synchronised package's tracker: the external id is the tracker id; baseline and stream are optional.
/// </summary>
public class CodebeamerPackageConfiguration(Element packageElement, string selectedPackageGuid) : PackageConfiguration(packageElement, selectedPackageGuid)
{
    public string TrackerId { get; set; }

    public int? BaselineId { get; set; }

    public int? StreamId { get; set; }

    public override string GetExternalId() => TrackerId;
}

public record CodebeamerServerInfo : ServerInfo
{
    public const string RequiredMinServerVersion = "2.0";

    public CodebeamerServerInfo(string serverVersion, bool isValid, string serverMessage, ServerSetting serverSetting)
        : base(serverVersion, RequiredMinServerVersion, isValid, serverMessage, false, null, true, serverSetting)
    {
    }

    /// <summary>
    /// A server whose version is unknown (none given in OverrideServerVersion) is taken as supported.
    /// </summary>
    protected override bool IsServerVersionSupported() => ServerVersion.Version == null || ServerVersion.Version >= _serverMinVersion;
}
