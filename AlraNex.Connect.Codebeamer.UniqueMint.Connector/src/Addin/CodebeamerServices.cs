/*
 * Supplies the Codebeamer-specific pieces the common add-in framework plugs in: names, default
 * mapping files, settings, sign-in, server checks, licensing, package configuration storage and
 * the server dialog. CodebeamerServerInfoService and CodebeamerServerConfigurationViewModel both
 * check credentials through CodebeamerAuthenticationProvider.ServerConnection. That connection is
 * built per check and disposed right after it. CodebeamerMappingConfigurationStore keeps the
 * tracker, baseline and stream ids in EA tagged values on the package element. It saves them after
 * the base class's save and reads them back with IdOrNull.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.ServerConnection;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Common.Addin;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Addin.Licensing;
using AlraNex.Connect.Common.Addin.Services;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Providers;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.Licensing.RLM;
using MelteBex.Components.Licensing.RLM.UI;
using Microsoft.Extensions.Logging;

namespace AlraNex.Connect.Codebeamer.Addin;

/// <summary>
/// The names of the Codebeamer connector: connector id "Codebeamer" (folder AlraNex.Connect.Codebeamer, tag and help page names).
/// </summary>
public class CodebeamerNameAndLinkService() : NameAndLinkService(CodebeamerNameAndLinkService.Id, "Codebeamer", "AlraNexConnectCodebeamer")
{
    /// <summary>
    /// Also used by Program as the extra constructor argument for PathProviderService.
    /// </summary>
    public const string Id = "Codebeamer";
}

/// <summary>
/// The default mapping files that PathProviderService copies beside the user's settings.
/// </summary>
public class CodebeamerFileNameProvider : LocalFileNameProvider
{
    /// <summary>
    /// The file names are assigned after the base constructor has run, so they override anything it
    /// set.
    /// </summary>
    public CodebeamerFileNameProvider(INameAndLinkService nameAndLinkService) : base(nameAndLinkService)
    {
        ImportMapping = "CodebeamerImportMapping.xml";
        ExportMapping = "CodebeamerExportMapping.xml";
    }
}

public class CodebeamerSettingsService(IPathProviderService pathProviderService, INameAndLinkService nameAndLinkService, IEaOutputService eaOutput)
    : SettingsService<CodebeamerUserSettings, CodebeamerServerSetting>(pathProviderService, nameAndLinkService, eaOutput)
{
}

/// <summary>
/// Signs in to the Codebeamer server: the server URL is Codebeamer's web address, its REST API lies below it at "api".
/// </summary>
public class CodebeamerAuthenticationProvider(IServerAuthentication configuration) : AuthenticationProvider(configuration)
{
    /// <summary>
    /// The server's own connection, to check the credentials: its setting names no tracker ("0"), only the EA model.
    /// </summary>
    public static CodebeamerDirect ServerConnection(CodebeamerServerSetting server, IAppHelperService appHelperService) =>
        new(new CodebeamerApiSetting { ExternalId = "0", EaConnectionString = appHelperService.EaConnectionString },
            new CodebeamerAuthenticationProvider(server.GetAuthentication()));

    /// <summary>
    /// The base class applies the configuration first; the two URLs are then derived from its
    /// ServerUrl.
    /// </summary>
    protected override void SetConfiguration(IServerAuthentication configuration)
    {
        base.SetConfiguration(configuration);
        // Trailing slashes collapse to exactly one, e.g. "host/cb//" gives "host/cb/" and ApiUrl
        // "host/cb/api", so "api" is never glued to the path or doubled with a slash.
        WebUrl = configuration.ServerUrl.TrimEnd('/') + "/";
        ApiUrl = WebUrl + "api";
    }
}

/// <summary>
/// A server is valid when its credentials are accepted; Codebeamer's version is the one given in OverrideServerVersion.
/// </summary>
public class CodebeamerServerInfoService(ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting> settingsService, IMessageWriter messageWriter,
    IAppHelperService appHelperService)
    : ServerInfoService<CodebeamerUserSettings, CodebeamerServerSetting, CodebeamerServerInfo>(settingsService, messageWriter)
{
    public override async Task<CodebeamerServerInfo> GetServerInfoAsync(CodebeamerServerSetting server, CancellationToken cancellationToken = default)
    {
        // A null server or an unusable URL returns an invalid info with a null version at once,
        // without any server call; the server, even if null, is still passed into the info.
        if (server == null || !IsUrlValid(server.ServerUrl))
        {
            return new CodebeamerServerInfo(null, false, "No valid server URL.", server);
        }

        // Only the version is used from this call; it is reported whether or not the credentials
        // pass.
        UseOverridenServerVersion(server, out _, out var version, out _);
        // "using" disposes this short-lived connection as soon as the method returns, on success
        // or on a thrown exception.
        using var direct = CodebeamerAuthenticationProvider.ServerConnection(server, appHelperService);
        var result = await direct.ValidateCredentialsAsync();
        // The server counts as valid only for the Successful state; the validation message is
        // passed through in every case.
        return new CodebeamerServerInfo(version, result.State == ValidationResult.ConnectionState.Successful, result.Message, server);
    }
}

public class CodebeamerAddinLicensing(LicenseControllerSettings licenseSettings, IMessageBoxService messageBoxService, ILoggerFactory loggerFactory)
    : AddinLicensing(licenseSettings, messageBoxService, loggerFactory)
{
    /// <summary>
    /// The product's logo is the add-in's icon, which the dialog already shows.
    /// </summary>
    protected override void SetProductLogo(LicenseDialog dialog) => dialog.LicenseInfo.ProductName = "AlraNex.Connect for Codebeamer";
}

/// <summary>
/// A package is configured for Codebeamer when its element carries the project, the tracker and the mapping.
/// </summary>
public class CodebeamerMappingConfigurationStore(IAppHelperService appHelperService, IPathProviderService pathProviderService, System.IServiceProvider serviceProvider)
    : MappingConfigurationStore<int, CodebeamerPackageConfiguration>(appHelperService, pathProviderService, serviceProvider)
{
    /// <summary>
    /// Both the project and tracker tags must have non-empty values; baseline and stream are
    /// optional, so their absence does not invalidate the package.
    /// </summary>
    protected override bool IsValidPackageConfiguration(Element element) =>
        !string.IsNullOrEmpty(EaTaggedValueHelper.GetTaggedValue(element, EaTaggedValueHelper.ProjectTagName)?.Value) &&
        !string.IsNullOrEmpty(EaTaggedValueHelper.GetTaggedValue(element, EaConnectorTagName.trackerId)?.Value);

    /// <summary>
    /// Besides the project, direction and mapping: the tracker, the baseline and the stream (empty for none).
    /// </summary>
    public override void SaveConfigurationToPackage(CodebeamerPackageConfiguration packageConfig)
    {
        // The base save runs first; the three Codebeamer tags are written after it.
        base.SaveConfigurationToPackage(packageConfig);
        var repository = _appHelperService.EaRepository;
        EaTaggedValueHelper.AddOrUpdateTaggedValue(repository, packageConfig.PackageElement, EaConnectorTagName.trackerId, packageConfig.TrackerId);
        // A missing baseline or stream passes null here; on loading, IdOrNull treats a missing,
        // unparsable or non-positive value as none.
        EaTaggedValueHelper.AddOrUpdateTaggedValue(repository, packageConfig.PackageElement, EaConnectorTagName.baselineId, packageConfig.BaselineId?.ToString());
        EaTaggedValueHelper.AddOrUpdateTaggedValue(repository, packageConfig.PackageElement, EaConnectorTagName.streamId, packageConfig.StreamId?.ToString());
    }

    public override CodebeamerPackageConfiguration LoadConfigurationFromPackage(string selectedPackageGuid, Element elementOfPackage, Direction direction = Direction.Undefined, bool isDiagramOnlyExport = false)
    {
        // Both are filled by ConfigurationFromPackage through ref; direction can also change there
        // before it is used below.
        string mapping = null, mappingFileName = null;
        var configuration = ConfigurationFromPackage(selectedPackageGuid, elementOfPackage, ref direction,
            EaTaggedValueHelper.GetTaggedValue(elementOfPackage, EaTaggedValueHelper.ConfigTagName), ref mapping, ref mappingFileName, isDiagramOnlyExport);
        // When the base helper already produced a configuration, it is returned unchanged.
        if (configuration != null)
        {
            return configuration;
        }

        // Otherwise the configuration is built from the package's tags, and the direction and
        // mapping obtained above are applied to it.
        configuration = CreatePackageConfiguration(elementOfPackage, selectedPackageGuid);
        configuration.Direction = direction;
        configuration.MappingString = mapping;
        return configuration;
    }

    /// <summary>
    /// Tags that are missing leave ProjectId and TrackerId null; LastSync is read as a long from
    /// its tag.
    /// </summary>
    public override CodebeamerPackageConfiguration CreatePackageConfiguration(Element packageElement, string selectedPackageGuid) =>
        new(packageElement, selectedPackageGuid)
        {
            ProjectId = EaTaggedValueHelper.GetTaggedValue(packageElement, EaTaggedValueHelper.ProjectTagName)?.Value,
            TrackerId = EaTaggedValueHelper.GetTaggedValue(packageElement, EaConnectorTagName.trackerId)?.Value,
            BaselineId = IdOrNull(packageElement, EaConnectorTagName.baselineId),
            StreamId = IdOrNull(packageElement, EaConnectorTagName.streamId),
            LastSync = EaTaggedValueHelper.GetLongFromTaggedValue(EaTaggedValueHelper.GetTaggedValue(packageElement, EaTaggedValueHelper.LastSyncTagName)),
        };

    /// <summary>
    /// "12" gives 12; "0", "-3", "abc", an empty value or a missing tag gives null, so zero never
    /// stands for a real id.
    /// </summary>
    private static int? IdOrNull(Element element, string tagName) =>
        int.TryParse(EaTaggedValueHelper.GetTaggedValue(element, tagName)?.Value, out var id) && id > 0 ? id : null;
}

/// <summary>
/// The server settings dialog for Codebeamer: user name and password, or an access token.
/// </summary>
public class CodebeamerServerConfigurationViewModel(
    ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting> settingsService,
    IDialogService<CodebeamerUserSettings, CodebeamerServerSetting> dialogService,
    IAppHelperService appHelperService)
    : ServerConfigurationViewModel<CodebeamerUserSettings, CodebeamerServerSetting>(settingsService, dialogService, appHelperService)
{
    /// <summary>
    /// Builds a throwaway server connection from the edited settings; CheckValidateResult decides
    /// what the dialog does with the outcome.
    /// </summary>
    public override async Task ValidateCredentialsAsync(CodebeamerServerSetting server, CancellationToken cancellationToken = default)
    {
        using var direct = CodebeamerAuthenticationProvider.ServerConnection(server, _appHelperService);
        CheckValidateResult(await direct.ValidateCredentialsAsync());
    }

    /// <summary>
    /// Codebeamer has no settings beyond the common server fields, so nothing is copied to the
    /// temporary server.
    /// </summary>
    protected override void SetConnectorSpecificSettings(CodebeamerServerSetting tmpServer)
    {
    }

    /// <summary>
    /// The dialog offers only these two sign-in types, with user name and password preselected
    /// below.
    /// </summary>
    protected override IEnumerable<AuthenticationType> GetSupportedAuthenticationTypes() => [AuthenticationType.UsernameAndPassword, AuthenticationType.AccessToken];

    protected override AuthenticationType GetDefaultAuthenticationType() => AuthenticationType.UsernameAndPassword;
}
