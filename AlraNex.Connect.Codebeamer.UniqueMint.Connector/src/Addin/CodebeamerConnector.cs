/*
 * Connects an EA package to a Codebeamer tracker by filling in the hooks of ConnectorBase for
 * import, export, mapping configuration, browser links and mapping validation. Every server-facing
 * object is built from a CodebeamerApiSetting made by ApiSetting and a new authentication provider
 * from GetAuthenticationProvider. These include the OpenAPI connector inside the server wrapper,
 * the mapping validator and the direct connections. User settings such as rate limits and
 * concurrency are therefore read each time one of these objects is created. The tracker id comes
 * either from the package configuration or from the trackerId tagged value read by TrackerId.
 */
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.ServerConnection;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Codebeamer.UniqueMint.Connector;
using AlraNex.Connect.Common.Addin;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Settings;
using AlraNex.Connect.Contract;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;

namespace AlraNex.Connect.Codebeamer.Addin;

/// <summary>
/// The Codebeamer connector: the EA model through EnterpriseArchitectWrapper, the server through CodebeamerWrapper over
/// CodebeamerOpenApiConnector, direct server calls through CodebeamerDirect; the package's tracker is the external id.
/// </summary>
public class CodebeamerConnector(
    IErrorHandler errorHandler,
    ISettingsService<CodebeamerUserSettings, CodebeamerServerSetting> settingsService,
    IDialogService<CodebeamerUserSettings, CodebeamerServerSetting> dialogService,
    IAppHelperService appHelperService,
    IPathProviderService pathProviderService,
    IEaOutputService eaOutputService,
    IMappingConfigurationStore<CodebeamerPackageConfiguration> configurationStore,
    IDiagramImagesExtractor diagramImagesExtractor)
    : ConnectorBase<int, CodebeamerPackageConfiguration, CodebeamerUserSettings, CodebeamerServerSetting>(errorHandler, settingsService, dialogService,
        appHelperService, pathProviderService, eaOutputService, configurationStore, diagramImagesExtractor)
{
    /// <summary>
    /// Tag name under which Codebeamer item ids are kept on EA objects.
    /// </summary>
    protected override string ExternalIdTagName => "cb_id";

    protected override EnterpriseArchitectWrapperBase<int> CreateEnterpriseArchitectWrapper(string eaRepositoryConnectionString, string configPackageGuid,
        IFlagSetting flagSetting, IExtendedProgressBarScope progressBar, CancellationToken cancellationToken) =>
        new EnterpriseArchitectWrapper(eaRepositoryConnectionString, configPackageGuid, flagSetting, progressBar, cancellationToken);

    /// <summary>
    /// Import needs no awaiting and ignores activeServer; the setting is built synchronously from
    /// the configuration's external id, baseline and stream, then wrapped in a completed task.
    /// </summary>
    protected override Task<IApiSetting> GetImportConnectorSettingAsync(CodebeamerServerSetting activeServer, CodebeamerPackageConfiguration packageConfiguration) =>
        Task.FromResult<IApiSetting>(ApiSetting(packageConfiguration.GetExternalId(), packageConfiguration));

    /// <summary>
    /// Export reuses the import setting unchanged, so diagramOnlyExport has no effect on the
    /// connection.
    /// </summary>
    protected override Task<IApiSetting> GetExportConnectorSettingAsync(CodebeamerServerSetting activeServer, CodebeamerPackageConfiguration packageConfiguration, bool diagramOnlyExport) =>
        GetImportConnectorSettingAsync(activeServer, packageConfiguration);

    /// <summary>
    /// The package configuration dialog (a package without its Codebeamer tags): on OK the project, tracker, baseline, stream,
    /// direction and mapping chosen there are saved to the package's tagged values; false for cancel.
    /// </summary>
    public override async Task<bool> ConfigureMappingForPackageAsync(Package selectedPackage, Element selectedPackageElement, Direction direction, IProgressBarScope progressBar)
    {
        // The literal "0" is passed instead of a tracker id because the package is not yet
        // configured; the connection is disposed only after the dialog has closed and the method
        // returns.
        using var direct = (CodebeamerDirect)GetDirectServerConnection("0");
        var viewModel = new CodebeamerPackageConfigurationViewModel(_settingsService, _dialogService, _appHelperService, _pathProviderService,
            selectedPackageElement, direction, this, direct);
        // The progress bar is hidden while the modal dialog is open; on cancel the method returns
        // before Show is called.
        progressBar?.Hide();
        if (await _dialogService.ShowMappingConfigurationAsync<CodebeamerPackageConfigurationWindow>(viewModel) != true)
        {
            return false;
        }

        // The configuration is stored under the selected package's Guid.
        _configurationStore.SaveConfigurationToPackage(viewModel.GetPackageConfiguration(selectedPackage.Guid));
        progressBar?.Show();
        return true;
    }

    public override async Task<string> GetBrowserUrlFromElementAsync(Package configuredPackage, IEABaseObj selectedElement)
    {
        // TrackerId yields null when the tag is absent, and that null is passed on as the id; the
        // predicate treats only positive ids as linked server items.
        using var direct = GetDirectServerConnection(TrackerId(configuredPackage));
        return await GetBrowserUrlFromElementBaseAsync(direct, configuredPackage, selectedElement, EaTaggedValueHelper.ProjectTagName, id => id > 0);
    }

    public override async Task UpdateMappingForPackageAsync(Package selectedPackage, Element selectedPackageElement)
    {
        // The boolean result is discarded, so mapping and isExport are used as the call leaves
        // them. A missing or non-numeric tracker tag, such as "abc", gives tracker id 0 in the
        // next line.
        TryGetMappingConfiguration(selectedPackageElement, out _, out var mapping, out var isExport);
        var (ok, mappingString) = await _dialogService.ShowUpdateMappingDialogAsync(mapping, int.TryParse(TrackerId(selectedPackage), out var id) ? id : 0, isExport);
        // The mapping is written back only when the dialog is confirmed.
        if (ok)
        {
            _configurationStore.UpdateMappingConfiguration(selectedPackageElement, mappingString);
        }
    }

    /// <summary>
    /// The cast requires ConnectionSettings to be a CodebeamerApiSetting; any other IApiSetting
    /// throws InvalidCastException.
    /// </summary>
    protected override IExternalWrapper<int> CreateServerWrapper(LoadServerOptions loadServerOptions, IExtendedProgressBarScope progressBar, CancellationToken cancellationToken) =>
        new CodebeamerWrapper(new CodebeamerOpenApiConnector((CodebeamerApiSetting)loadServerOptions.ConnectionSettings, GetAuthenticationProvider(), null, progressBar, _eaOutputService),
            loadServerOptions.PackageConfig.MappingString, loadServerOptions.PackageConfig.PackageGuid, progressBar, cancellationToken);

    public override Task<bool> ManageServerSettingsAsync() =>
        _dialogService.ShowServerConfigurationAsync<CodebeamerServerConfigurationViewModel>(GetAuthenticationWindowTitle());

    /// <summary>
    /// No connector-specific actions exist; every action reports success without touching the
    /// wrapper.
    /// </summary>
    protected override Task<bool> PerformSpecificConnectorTasksAsync(SpecificConnectorTaskAction action, object value, EnterpriseArchitectWrapperBase<int> eaWrapper, IProgressBarScope progressBar) =>
        Task.FromResult(true);

    protected override async Task<ValidationResult> CheckServerConnectionAsync(IApiSetting connection, IProgressBarScope progressBar)
    {
        // A short-lived connection is used only for the credential check and is disposed when the
        // result is returned.
        using var direct = new CodebeamerDirect((CodebeamerApiSetting)connection, GetAuthenticationProvider());
        return await direct.ValidateCredentialsAsync();
    }

    public override async Task ValidatePackageMappingAsync(Package selectedPackage, Element selectedPackageElement)
    {
        // Both a mapping and an integer tracker id are needed; lacking either one gives the same
        // warning.
        if (!TryGetMappingConfiguration(selectedPackageElement, out _, out var mapping, out var isExport) || !int.TryParse(TrackerId(selectedPackage), out var trackerId))
        {
            await _dialogService.MessageBox.ShowWarningAsync($"Package '{selectedPackage.Name}' has no mapping configuration.", "Mapping Validation", "Ok");
            return;
        }

        // The stored mapping string is parsed into a Map before the rules are checked against the
        // tracker.
        await ValidateMappingRulesAsync(trackerId, new Map(mapping), isExport);
    }

    /// <summary>
    /// No package configuration is passed, so BaselineId and StreamId in this setting are null.
    /// </summary>
    protected override IMappingValidator GetMappingValidator(int externalId) =>
        new CodeBeamerMappingValidator(new CodebeamerOpenApiConnector(ApiSetting(externalId.ToString()), GetAuthenticationProvider(), messageWriter: _eaOutputService));

    protected override IAuthenticationProvider GetAuthenticationProvider() => new CodebeamerAuthenticationProvider(GetAuthenticationSettings());

    protected override string GetExternalId(CodebeamerPackageConfiguration packageConfiguration) => packageConfiguration.GetExternalId();

    /// <summary>
    /// Despite its name, projectId becomes the setting's ExternalId.
    /// </summary>
    protected override IDirectServerConnection<int> GetDirectServerConnection(string projectId) => new CodebeamerDirect(ApiSetting(projectId), GetAuthenticationProvider());

    /// <summary>
    /// With packageConfiguration omitted, BaselineId and StreamId stay null. The other values come
    /// from the current user settings and EA host state at the time of the call.
    /// </summary>
    private CodebeamerApiSetting ApiSetting(string trackerId, CodebeamerPackageConfiguration packageConfiguration = null) =>
        new(_pathProviderService.DiagramImagesFolder, false, _appHelperService.EaProcessIs32bit)
        {
            ExternalId = trackerId,
            EaConnectionString = _appHelperService.EaConnectionString,
            BaselineId = packageConfiguration?.BaselineId,
            StreamId = packageConfiguration?.StreamId,
            UseSuspectedFlagOnConnectors = _settingsService.Settings.UseSuspectedFlagOnConnectors,
            DiagramFileExtension = _settingsService.Settings.DiagramImageFileExtension,
            MaxConcurrentTasks = _settingsService.Settings.MaxConcurrentTasks,
            RateLimitPerSecond = _settingsService.Settings.RateLimit.PerSecond,
            RateLimitPerMinute = _settingsService.Settings.RateLimit.PerMinute,
        };

    /// <summary>
    /// Reads the tag from the element behind package.Element; the result is null when the tag is
    /// missing.
    /// </summary>
    private string TrackerId(Package package) =>
        EaTaggedValueHelper.GetTaggedValue(_appHelperService.EaRepository.GetElementFor(package.Element, false), EaConnectorTagName.trackerId)?.Value;
}
