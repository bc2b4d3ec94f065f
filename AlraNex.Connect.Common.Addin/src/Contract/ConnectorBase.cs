/*
 * Runs two-way synchronization between an Enterprise Architect package and an external server.
 * Import and export follow the same path: check the server settings, load the package
 * configuration and validate its mapping, build connection settings and test the connection, load
 * both models on a background task, compute the changes, ask the user to confirm them in a
 * statistics dialog, save, stamp the package's tagged values and report the result. Subclasses
 * supply the wrappers, connection settings, validators and connector-specific hooks through the
 * abstract members. Each operation disposes its wrappers in a finally block, and export also
 * clears the diagram image folder there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.GUI;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Addin.GUI.Views;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Settings;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using NLog;
using Telerik.Licensing;



namespace AlraNex.Connect.Common.Addin.Contract
{
    /// <summary>
    /// TExternalId is the type of server item identifiers and is converted from tagged-value text
    /// when a browser URL is built. The base constructor is handed the logger for the current
    /// class, and the inherited _logger is used throughout. The constraints require a
    /// reference-type package configuration and a user-settings type that can be created with
    /// new().
    /// </summary>
    public abstract class ConnectorBase<TExternalId, TPackageConfiguration, TUserSettings, TServerSetting> : AlraNex.Connect.Contract.ConnectorCore<TExternalId>, IConnectorMappingStore<TExternalId, TPackageConfiguration>, IConnector<TExternalId>
        where TPackageConfiguration : class, IPackageConfiguration
        where TUserSettings : UserSettings<TServerSetting>, new()
        where TServerSetting : class, IServerSetting, new()
    {
        #region Members

        /// <summary>
        /// Actions passed to PerformSpecificConnectorTasksAsync, whose meaning is decided by the
        /// subclass. Import sends CheckLengthOfItemNames and ignores the result. Export sends
        /// ConfirmExportDiagrams only for diagram-only exports and RefreshAccessToken before
        /// saving. A false result from either export action ends the export without saving.
        /// </summary>
        public enum SpecificConnectorTaskAction
        {
            None,
            CheckLengthOfItemNames,
            ConfirmExportDiagrams,
            CancelRefreshTokenCheck,
            RefreshAccessToken,
        }

        protected string _syncPackageGuid;
        /// <summary>
        /// Set to the configuration's external id once the package configuration has loaded. The
        /// export exception handler passes it to the log and the error handler. An exception thrown
        /// before it is set leaves whatever the previous operation stored, or null.
        /// </summary>
        private string _currentOperationInfo;
        protected readonly IAppHelperService _appHelperService;
        protected readonly IDialogService<TUserSettings, TServerSetting> _dialogService;
        protected readonly ISettingsService<TUserSettings, TServerSetting> _settingsService;
        protected readonly IErrorHandler _errorHandler;
        protected readonly IPathProviderService _pathProviderService;
        protected readonly IEaOutputService _eaOutputService;
        protected readonly IDiagramImagesExtractor _diagramImagesExtractor;

        /// <summary>
        /// Not readonly, and exposed read-only through ConfigurationStore. It yields the package
        /// configuration for each import or export run.
        /// </summary>
        protected IMappingConfigurationStore<TPackageConfiguration> _configurationStore;
        #endregion Members

        #region Constructor

        /// <summary>
        /// Only stores the injected services. There are no null checks, so a null dependency
        /// surfaces at its first use.
        /// </summary>
        protected ConnectorBase(IErrorHandler errorHandler, ISettingsService<TUserSettings, TServerSetting> settingsService, IDialogService<TUserSettings, TServerSetting> dialogService, IAppHelperService appHelperService, IPathProviderService pathProviderService, IEaOutputService eaOutputService, IMappingConfigurationStore<TPackageConfiguration> configurationStore, IDiagramImagesExtractor diagramImagesExtractor) : base(LogManager.GetCurrentClassLogger())
        {
            this._settingsService = settingsService;
            _errorHandler = errorHandler;
            _dialogService = dialogService;
            _appHelperService = appHelperService;
            _pathProviderService = pathProviderService;
            _eaOutputService = eaOutputService;
            _configurationStore = configurationStore;
            _diagramImagesExtractor = diagramImagesExtractor;
        }


        #endregion

        /// <summary>
        /// Name of the tagged value that holds the server id on imported elements.
        /// GetBrowserUrlFromElementBaseAsync reads it before it falls back to a server search.
        /// </summary>
        protected abstract string ExternalIdTagName { get; }

        public IMappingConfigurationStore<TPackageConfiguration> ConfigurationStore => _configurationStore;

        /// <summary>
        /// Called by LoadEaModelAsync with the load options' ConnectionSettings as the flag setting
        /// and the progress bar's own cancellation token.
        /// </summary>
        protected abstract AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> CreateEnterpriseArchitectWrapper(string eaRepositoryConnectionString, string configPackageGuid,
            IFlagSetting flagSetting, IExtendedProgressBarScope progressBar, CancellationToken cancellationToken);

        /// <summary>
        /// The returned settings are used for both the connection check and the LoadServerOptions
        /// of an import.
        /// </summary>
        protected abstract Task<IApiSetting> GetImportConnectorSettingAsync(TServerSetting activeServer, TPackageConfiguration packageConfiguration);

        /// <summary>
        /// Export counterpart of the import settings. It also receives the diagram-only flag, which
        /// the configuration store and the model comparison use as well.
        /// </summary>
        protected abstract Task<IApiSetting> GetExportConnectorSettingAsync(TServerSetting activeServer, TPackageConfiguration packageConfiguration, bool diagramOnlyExport);

        public abstract Task<bool> ConfigureMappingForPackageAsync(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage, MelteBex.Components.EAAddinFramework.Contracts.Types.Element selectedPackageElement, AlraNex.Connect.Common.Addin.Configuration.Direction direction, IProgressBarScope progressBar);
        
        public abstract Task<string> GetBrowserUrlFromElementAsync(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package configuredPackage, MelteBex.Components.EAAddinFramework.Contracts.Types.IEABaseObj selectedElement);

        public abstract Task UpdateMappingForPackageAsync(
            MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage,
            MelteBex.Components.EAAddinFramework.Contracts.Types.Element selectedPackageElement);

        /// <summary>
        /// Called by LoadServerModelAsync before the mapping is validated again and before the
        /// server model is loaded.
        /// </summary>
        protected abstract IExternalWrapper<TExternalId> CreateServerWrapper(LoadServerOptions loadServerOptions, IExtendedProgressBarScope progressBar, CancellationToken cancellationToken);

        public abstract Task<bool> ManageServerSettingsAsync();

        /// <summary>
        /// eaWrapper may be null: the ConfirmExportDiagrams call runs before any model is loaded
        /// and passes null.
        /// </summary>
        protected abstract Task<bool> PerformSpecificConnectorTasksAsync(SpecificConnectorTaskAction action, object value, AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> eaWrapper, IProgressBarScope progressBar);

        /// <summary>
        /// Import and export both abort with an error dialog unless the returned State is
        /// Successful.
        /// </summary>
        protected abstract Task<ValidationResult> CheckServerConnectionAsync(IApiSetting connection, IProgressBarScope progressBar);

        public abstract Task ValidatePackageMappingAsync(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage, MelteBex.Components.EAAddinFramework.Contracts.Types.Element selectedPackageElement);

        /// <summary>
        /// Resolves the validator that the public ValidateMappingRulesAsync overload uses for a
        /// given external id.
        /// </summary>
        protected abstract IMappingValidator GetMappingValidator(TExternalId externalId);

        protected abstract IAuthenticationProvider GetAuthenticationProvider();

        /// <summary>
        /// Used by CheckIfExternalFieldsExistAsync to open a direct server connection for the
        /// package's project.
        /// </summary>
        protected abstract string GetExternalId(TPackageConfiguration packageConfiguration);

        protected abstract AlraNex.Connect.Contract.IDirectServerConnection<TExternalId> GetDirectServerConnection(string projectId);

        /// <summary>
        /// Resolves the package's own element through the repository (the false argument is passed
        /// through as is) and writes the last-sync tagged value on it via EaTaggedValueHelper.
        /// </summary>
        protected void SetLastSyncDate(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage)
        {
            var element = _appHelperService.EaRepository.GetElementFor(selectedPackage.Element, false);
            EaTaggedValueHelper.SetLastSyncDate(_appHelperService.EaRepository, element);
        }

        /// <summary>
        /// Serializes the map as a JSON object, for example {"d1":"h1"}, and adds or overwrites the
        /// DiagramObjectsName tagged value on the package element. Each export therefore replaces
        /// the previous hashes rather than merging with them.
        /// </summary>
        protected void SetDiagramObjectHashes(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage, Dictionary<string, string> diagramObjectHashes)
        {
            var element = _appHelperService.EaRepository.GetElementFor(selectedPackage.Element, false);
            var diagramObjectHashesJson = JsonSerializer.Serialize(diagramObjectHashes);
            EaTaggedValueHelper.AddOrUpdateTaggedValue(_appHelperService.EaRepository, element, EaTaggedValueHelper.DiagramObjectsName, diagramObjectHashesJson);
        }

        protected async Task ShowServerConfigurationErrorAsync()
        {
            var msgText = "Server configuration settings are not valid.\n\r" +
                          "Please check the server connection settings.";

            await _dialogService.MessageBox.ShowErrorAsync(msgText, "EaAddin Error");
        }

        protected async Task ShowInvalidAuthenticationAbortMessageAsync()
        {
            string msg = "No valid authentication configured. Aborting.";
            await _dialogService.MessageBox.ShowWarningAsync(msg, "EaAddin Warning", "Ok", "");
        }

        /// <summary>
        /// The dialog returns a nullable bool. Only an explicit true counts as confirmation; false
        /// or null (for example a closed window) makes the caller abort without saving.
        /// </summary>
        protected async Task<bool> ShowStatisticsToUserAsync(ChangesViewModel.ActionType direction, Changes changes, bool diagramsOnly)
        {
            var changesViewModel = new ChangesViewModel(_settingsService, direction, changes, diagramsOnly);
            var result = await _dialogService.ShowStatisticsToUserAsync<ChangesWindow>(changesViewModel);

            return (result == true);
        }

        /// <summary>
        /// Inserts the product display name into the AuthenticationTitle resource format.
        /// </summary>
        protected string GetAuthenticationWindowTitle()
        {
            return string.Format(Resources.AuthenticationTitle, _settingsService.ProductDisplayName);
        }

        /// <summary>
        /// Warns only when server info exists and is either invalid or of an unsupported version.
        /// Null server info shows nothing, and the server's own message becomes the warning text.
        /// </summary>
        private async Task ShowActiveServerWarningAsync()
        {
            var activeServerInfo = _settingsService.ActiveServerInfo;
            if (activeServerInfo != null && !(activeServerInfo.IsValid && activeServerInfo.IsSupportedVersion))
            {
                await _dialogService.MessageBox.ShowWarningAsync(activeServerInfo.ServerMessage, "EaAddin Warning", "Ok", "");
            }
        }

        /// <summary>
        /// Imports the server data into the selected package.
        /// </summary>
        /// <param name="selectedEaPackage"></param>
        public async Task ImportFromServerAsync(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedEaPackage)
        {
            // Invalid settings open the settings management dialog. If it returns true the import
            // continues without checking the settings again; if it returns false the import is
            // abandoned with a warning.
            if (!_settingsService.SettingsAreValid())
            {
                await ShowActiveServerWarningAsync();

                if (!await ManageServerSettingsAsync())
                {
                    await ShowInvalidAuthenticationAbortMessageAsync();
                    // Operation aborted;
                    return;
                }
            }

            // The package check runs after the settings check, so the settings dialog can appear
            // even when no package is selected.
            if (selectedEaPackage == null)
            {
                _logger.Warn("ImportFromServerAsync() is aborted because no package is selected.");
                return;
            }

            _logger.Info($"ImportFromServerAsync('{selectedEaPackage.Guid}') - entering...");

            // Both wrappers are declared outside the try so the outer finally can dispose whatever
            // was loaded, including on early returns and exceptions.
            IExternalWrapper<TExternalId> serverWrapper = null;
            AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> eaWrapper = null;

            try
            {
                _eaOutputService.Show();

                IExtendedProgressBarScope progressBar;
                // Every return inside the inner try disposes the bar in the inner finally and then
                // runs the outer finally. The result dialog at the end of the outer try is skipped
                // on those paths.
                progressBar = _dialogService.ShowExtendedProgressBar("Preparing import from server.");

                try
                {
                    // Asks for the ToEa direction. ConfigureAwait(false) means the rest of the
                    // method may continue on a thread-pool thread instead of the calling context.
                    var packageConfiguration = await _configurationStore.GetPackageConfigurationAsync(
                        AlraNex.Connect.Common.Addin.Configuration.Direction.ToEa, selectedEaPackage, progressBar, false).ConfigureAwait(false);
                    // A missing configuration or an empty mapping string is only logged; the user
                    // gets no dialog for this case.
                    if (packageConfiguration == null || string.IsNullOrEmpty(packageConfiguration?.MappingString))
                    {
                        _logger.Error("Package configuration failed");
                        return;
                    }
                    // Stored so log and error messages can name the server project or item being
                    // synchronized.
                    this._currentOperationInfo = packageConfiguration.GetExternalId();

                    // The mapping is checked before any server contact, so an invalid mapping
                    // never opens a connection.
                    var map = new Map(packageConfiguration.MappingString);
                    // Import passes false for the export flag. Export passes true, so the two
                    // directions may check different assignment rules.
                    var validationResult = map.ValidateMappingAssignments(false);
                    // Internal type errors are merged into the same result, so one IsValid check
                    // covers both kinds of problem.
                    validationResult.AddErrors(map.ValidateInternalTypes());
                    if (!validationResult.IsValid)
                    {
                        var text = "Invalid Mapping:" + Environment.NewLine +
                                   validationResult.GetErrorMessage(true) + Environment.NewLine;
                        _logger.Error(text);
                        _eaOutputService.WriteOutput(text);

                        // The bar is hidden before the modal error box, which links to the
                        // connector's mapping help page.
                        progressBar?.Hide();

                        var msg = string.Format(Resources.ErrorMsg_InvalidXml, _settingsService.ConnectorId, validationResult.GetErrorMessage(true));
                        await _dialogService.MessageBox.ShowErrorAsync(msg, Resources.ErrorMsgTitle_InvalidXml, string.Format(Resources.HelpPage_MappingConfiguration_Url, _settingsService.ConnectorId), "For more information click here.");
                        return;
                    }

                    progressBar.Show("Connecting to server...");

                    // Reads ActiveServerInfo.Server and ServerVersion directly, so this line needs
                    // server info to be present at this point.
                    _eaOutputService.WriteOutput($"Import from server: {_settingsService.ActiveServerInfo.Server.GetServerInfoText()} (Version: {_settingsService.ActiveServerInfo.ServerVersion.ToUsableString()})");

                    var connectorConnection = await GetImportConnectorSettingAsync(this._settingsService.Settings.ActiveServer, packageConfiguration);
                    var checkResult = await CheckServerConnectionAsync(connectorConnection, progressBar);
                    if (checkResult.State != ValidationResult.ConnectionState.Successful)
                    {
                        await ShowServerConnectionErrorAsync(checkResult);
                        return;
                    }

                    progressBar.Show("Load data from server...");

                    // Only import passes authentication settings, taken from the active server.
                    // The export options leave AuthenticationSettings unset.
                    var loadOptions = new LoadServerOptions
                    {
                        ConnectionSettings = connectorConnection,
                        PackageConfig = packageConfiguration,
                        AuthenticationSettings = this.GetAuthenticationSettings(),
                        IsExport = false,
                    };
                    // Ok is false when the loaded EA model reports errors after migration. The
                    // user then sees a generic failure pointing to the output window.
                    var loadModelTupleResult = await LoadModelsAsync(loadOptions, progressBar);
                    if (!loadModelTupleResult.Ok)
                    {
                        // Frontend
                        await _dialogService.MessageBox.ShowErrorAsync(Resources.ErrorMsg_OperationFailed + Environment.NewLine +
                                                                        Resources.ErrorMsg_SeeOutput,
                            string.Format(Resources.AddinName, _settingsService.ProductDisplayName));
                        return;
                    }

                    // Assigned here, right after loading, so the outer finally disposes both
                    // models even if a later step throws.
                    eaWrapper = loadModelTupleResult.Wrapper;
                    serverWrapper = loadModelTupleResult.Server;

                    // A data integrity problem stops the import before any server change is
                    // applied to the EA model.
                    if (this.ExternalDataIntegrityProblem(serverWrapper, eaWrapper))
                    {
                        await _dialogService.MessageBox.ShowErrorAsync(Resources.ErrorMsg_ExternalDataIntegrity, string.Format(Resources.AddinName, _settingsService.ProductDisplayName),
                            Resources.HelpPage_UnsupportedTypeChange, Resources.HelpPage_MainPage_Text);
                        return;
                    }

                    progressBar.Update("Syncing to Enterprise Architect.");
                    // Changes flow from the server facade into the EA wrapper in memory. Nothing
                    // is written to the repository until SaveAsync.
                    await eaWrapper.TakeChangesFromAsync(serverWrapper.Facade);
                    _logger.Debug(eaWrapper.Changes);

                    // The hook's result is ignored here, so the import continues whatever the
                    // connector returns.
                    await PerformSpecificConnectorTasksAsync(SpecificConnectorTaskAction.CheckLengthOfItemNames, null, eaWrapper, progressBar);

                    // Hidden so the statistics dialog is not covered; it is shown again for the
                    // save step.
                    progressBar.Hide();

                    // Declining the statistics dialog ends the import with nothing saved; only an
                    // output line records it.
                    if (!await ShowStatisticsToUserAsync(ChangesViewModel.ActionType.Import, eaWrapper.Changes, false))
                    {
                        _eaOutputService.WriteOutput("Operation aborted by user");
                        return;
                    }

                    using (_appHelperService.ShowWaitCursor())
                    {
                        // Backend
                        progressBar.Show("Saving to Enterprise Architect.");
                        // The EA model is saved first, then the package's last-sync date is
                        // stamped. Import passes no diagram hashes.
                        await eaWrapper.SaveAsync();
                        await UpdatePackageSyncInfoAsync(selectedEaPackage);

                        _eaOutputService.WriteOutput("Finished Import");
                    }

                    // Reloads the project after the wait cursor scope ends so Enterprise Architect
                    // shows the saved content.
                    await this._appHelperService.ReloadProjectAsync();
                }
                finally
                {
                    progressBar?.Dispose();
                }
                
                // Reached only when the whole inner block completes. The dialog reads the server
                // wrapper's synchronisation result flags.
                await this.ShowSyncResultToUserAsync(false, serverWrapper);
            }
            catch (Exception ex)
            {
                // selectedEaPackage is non-null here because the null case returned before the
                // try.
                _logger.Error(ex, $"ImportFromServerAsync({selectedEaPackage.Guid}) - Exception occured.");

                ErrorHandlerResult result;
                
                // Output window
                if (ex is ApiConnectorException exc)
                {
                    result = await _errorHandler.HandleErrorAsync(ex, selectedEaPackage.Guid, true, exc.AdditoinalInfoLink);
                }
                else
                {
                    result = await _errorHandler.HandleErrorAsync(ex, selectedEaPackage.Guid, true, null);
                }

                // Import always writes the handler's message to the output window, whereas export
                // skips this when the handler reports that it already wrote output.
                _eaOutputService.WriteOutput("Import error: " + result.Message);
            }
            finally
            {
                // Disposal errors are caught and logged so they do not replace the outcome that
                // was already reported. Because both calls share one try, a failure in the first
                // skips the second.
                try
                {
                    eaWrapper?.Dispose();
                    serverWrapper?.Dispose();
                }
                catch (Exception innerEx)
                {
                    _logger.Error(innerEx);
                }
                _logger.Info($"ImportFromServerAsync('{selectedEaPackage.Guid}') - exit.");
            }
        }

        /// <summary>
        /// Loads the EA model with a concrete wrapper.
        /// </summary>
        /// <param name="eaRepositoryConnectionString"></param>
        /// <param name="loadServerOptions"></param>
        /// <param name="progressBar"></param>
        /// <returns></returns>
        private async Task<AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId>> LoadEaModelAsync(string eaRepositoryConnectionString, LoadServerOptions loadServerOptions, IExtendedProgressBarScope progressBar)
        {
            // Builds the concrete EA wrapper and loads the repository content. The finally logs
            // the elapsed time whether loading succeeded or threw.
            _logger.Info($"LoadEaModelAsync() - entering...");
            var timer = Stopwatch.StartNew();
            
            try
            {
                var eaWrapper = CreateEnterpriseArchitectWrapper(eaRepositoryConnectionString, loadServerOptions.PackageConfig.PackageGuid, loadServerOptions.ConnectionSettings, progressBar, progressBar.CancellationToken);
                await eaWrapper.LoadModelAsync();

                return eaWrapper;
            }
            finally
            {
                _logger.Info($"LoadEaModelAsync() - exit ({timer.Elapsed.TotalSeconds:0.00}s)");
            }
        }

        /// <summary>
        /// Returns a tuple of the success flag, the server model and the EA model. Loading happens
        /// in order: EA first, then the server, because the server load receives the EA repository.
        /// The EA data is then migrated against the server wrapper.
        /// </summary>
        private async Task<(bool Ok, IExternalWrapper<TExternalId> Server, AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> Wrapper)> LoadModelsAsync(LoadServerOptions loadServerOptions, IExtendedProgressBarScope progressBar)
        {
            _logger.Info($"LoadModelsAsync() - entering...");
            var timer = Stopwatch.StartNew();

            try
            {
                // Task.Run moves both loads off the caller's thread. The token only prevents the
                // delegate from starting if cancellation was already requested; after that,
                // cancellation depends on the wrappers observing the progress bar's token.
                return await Task.Run(async () =>
                {
                    progressBar.Update("Loading Enterprise Architect model.");
                    _eaOutputService.WriteOutput("Loading EA model");
                    var watch = Stopwatch.StartNew();
                    // Progress steps are reset before each phase so the EA load and the server
                    // load each start from a clean step list.
                    await progressBar.ResetAllAsync();
                    var eaWrapper = await LoadEaModelAsync(_appHelperService.EaConnectionString, loadServerOptions, progressBar);
                    _logger.Debug($"LoadModelsAsync() - Reading EA repo took: {watch.Elapsed.TotalSeconds:0.00}s");
                    _eaOutputService.WriteOutput(-1, "EA model loaded");

                    progressBar.Update("Loading server model");
                    _eaOutputService.WriteOutput("Loading server model");
                    watch.Restart();

                    await progressBar.ResetAllAsync();
                    // The step is disposed in the finally, so it is closed even if the server load
                    // throws.
                    var loadServerStep = progressBar.AddProgressStep("Load Server");

                    IExternalWrapper<TExternalId> serverWrapper;
                    try
                    {
                        serverWrapper = await LoadServerModelAsync(loadServerOptions, eaWrapper, progressBar, progressBar.CancellationToken);
                    }
                    finally
                    {
                        loadServerStep?.Dispose();
                    }

                    // Prepare to show updates
                    await progressBar.ResetAllAsync();

                    watch.Stop();
                    _logger.Debug($"LoadModelsAsync() - Reading server repo took: {watch.Elapsed.TotalSeconds:0.00}s");
                    _eaOutputService.WriteOutput(-1, "server model loaded");

                    _eaOutputService.WriteOutput("Migrate EA data");
                    // Migration runs after both models are loaded, and only then are EA model
                    // errors checked. A migration problem therefore shows up in the returned Ok
                    // flag rather than as an exception.
                    eaWrapper.Migrate(serverWrapper);
                    return (!this.EaModelErrors(eaWrapper), serverWrapper, eaWrapper);
                }, progressBar.CancellationToken);
            }
            finally
            {
                _logger.Info($"LoadModelsAsync() - exit ({timer.Elapsed.TotalSeconds:0.00}s)");
            }
        }

        /// <summary>
        /// This method creates the server wrapper and loads its metadata.
        /// </summary>
        protected async Task<IExternalWrapper<TExternalId>> LoadServerModelAsync(LoadServerOptions loadServerOptions, AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> eaWrapper, IExtendedProgressBarScope progressBar, CancellationToken cancellationToken)
        {
            // The mapping is validated again here, and a failure throws a ConnectorException.
            // Import and export catch that in their general exception handlers, so it reaches the
            // error handler like a server error.
            _logger.Info("LoadServerModelAsync() - entering...");
            var timer = Stopwatch.StartNew();
            var serverWrapper = this.CreateServerWrapper(loadServerOptions, progressBar, cancellationToken);

            try
            {
                this.ValidateMappingRules(loadServerOptions.PackageConfig.MappingString, loadServerOptions.IsExport);

                // The export flag and the EA repository are both passed, so the server model is
                // loaded in the context of the sync direction and the EA data.
                await serverWrapper.LoadModelAsync(loadServerOptions.IsExport, eaWrapper.Repository);

                return serverWrapper;
            }
            finally
            {
                _logger.Info($"LoadServerModelAsync() - exit ({timer.Elapsed.TotalSeconds:0.00}s)");
            }
        }

        /// <summary>
        /// Exports the selected package to the server.
        /// </summary>
        /// <param name="diagramsOnly"></param>
        /// <param name="selectedEaPackage"></param>
        public async Task ExportToServerAsync(bool diagramsOnly, MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedEaPackage)
        {
            // Same settings gate as import: invalid settings open the management dialog, and a
            // false result ends the export with a warning.
            if (!_settingsService.SettingsAreValid())
            {
                await ShowActiveServerWarningAsync();

                if (!await ManageServerSettingsAsync())
                {
                    await ShowInvalidAuthenticationAbortMessageAsync();
                    // Operation aborted;
                    return;
                }
            }

            // Declared outside the try so the finally can dispose both models and clear the
            // diagram image folder on every exit path.
            IExternalWrapper<TExternalId> serverWrapper = null;
            AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> eaWrapper = null;

            try
            {
                _eaOutputService.Show();

                IExtendedProgressBarScope progressBar;
                progressBar = _dialogService.ShowExtendedProgressBar("Preparing export to server.");

                try
                {
                    // Asks for the FromEa direction and passes the diagram-only flag so the store
                    // can prepare the matching configuration.
                    var packageConfiguration = await _configurationStore.GetPackageConfigurationAsync(AlraNex.Connect.Common.Addin.Configuration.Direction.FromEa, selectedEaPackage, progressBar, diagramsOnly).ConfigureAwait(false);
                    if (packageConfiguration == null || string.IsNullOrEmpty(packageConfiguration?.MappingString))
                    {
                        _logger.Error("Package configuration failed");
                        return;
                    }
                    this._currentOperationInfo = packageConfiguration.GetExternalId();

                    var map = new Map(packageConfiguration.MappingString);
                    // true selects the export rule set for the assignment check.
                    var validationResult = map.ValidateMappingAssignments(true);
                    validationResult.AddErrors(map.ValidateInternalTypes());
                    if (!validationResult.IsValid)
                    {
                        var text = "Invalid Mapping:" + Environment.NewLine +
                                   validationResult.GetErrorMessage(true) + Environment.NewLine;
                        _logger.Error(text);

                        // An invalid mapping goes to the log and a warning box, then a second
                        // error box with the help link. Unlike import, it is not written to the
                        // output window.
                        await _dialogService.MessageBox.ShowWarningAsync(text, "EaAddin Warning", "Ok", "");
                        progressBar?.Hide();

                        var msg = string.Format(Resources.ErrorMsg_InvalidXml, _settingsService.ConnectorId, validationResult.GetErrorMessage(true));
                        await _dialogService.MessageBox.ShowErrorAsync(msg, Resources.ErrorMsgTitle_InvalidXml, string.Format(Resources.HelpPage_MappingConfiguration_Url, _settingsService.ConnectorId), "For more information click here.");
                        return;
                    }

                    progressBar.Show("Connecting to server...");

                    // The diagram-only flag also reaches the connector settings, so the subclass
                    // can build different connection settings for that mode.
                    var connectorConnection = await GetExportConnectorSettingAsync(this._settingsService.Settings.ActiveServer, packageConfiguration, diagramsOnly);
                    var checkResult = await CheckServerConnectionAsync(connectorConnection, progressBar);
                    if (checkResult.State != ValidationResult.ConnectionState.Successful)
                    {
                        await ShowServerConnectionErrorAsync(checkResult);
                        return;
                    }

                    // Written only after a successful connection check, and it includes the
                    // diagram-only flag.
                    _eaOutputService.WriteOutput($"Export to server: {_settingsService.ActiveServerInfo.Server.GetServerInfoText()} (Version: {_settingsService.ActiveServerInfo.ServerVersion.ToUsableString()}, Diagrams only: {diagramsOnly})");

                    // Hook for connector specifics to ask user for leave
                    if (diagramsOnly && !await PerformSpecificConnectorTasksAsync(SpecificConnectorTaskAction.ConfirmExportDiagrams, null, null, progressBar))
                    {
                        // The connector declined the diagram-only export; it ends here without a
                        // message from this class.
                        return;
                    }

                    // Missing export fields are detected before either model is loaded, so the
                    // costly loads are skipped when the server schema does not fit the mapping.
                    if (!await CheckIfExternalFieldsExistAsync(packageConfiguration, map))
                    {
                        return;
                    }

                    // IsExport true makes LoadServerModelAsync validate with the export rules and
                    // load the server model for export.
                    var loadOptions = new LoadServerOptions
                    {
                        ConnectionSettings = connectorConnection,
                        PackageConfig = packageConfiguration,
                        IsExport = true,
                    };
                    var loadModelTupleResult = await LoadModelsAsync(loadOptions, progressBar);
                    if (!loadModelTupleResult.Ok)
                    {
                        await _dialogService.MessageBox.ShowErrorAsync(Resources.ErrorMsg_OperationFailed + Environment.NewLine +
                                                                        Resources.ErrorMsg_SeeOutput,
                            string.Format(Resources.AddinName, _settingsService.ProductDisplayName));
                        return;
                    }

                    eaWrapper = loadModelTupleResult.Wrapper;
                    serverWrapper = loadModelTupleResult.Server;

                    // The hashes are computed before the changes but stored only after a
                    // successful save, via UpdatePackageSyncInfoAsync.
                    var diagramObjectHashes = await eaWrapper.EvaluateDiagramChangesAsync(packageConfiguration);
                    // The server wrapper takes changes from the EA facade, the reverse of import.
                    // The returned object is the server wrapper's own Changes.
                    var changes = await this.GetChangesAsync(diagramsOnly, eaWrapper, serverWrapper, progressBar);

                    // Example: 2 created diagrams and 1 updated diagram make 3, so images are
                    // extracted. With 0 and 0 the extraction step is skipped.
                    if ((changes.Diagrams.Created.Count() + changes.Diagrams.Updated.Count()) > 0)
                    {
                        progressBar.Update("Extracting diagram images from Enterprise Architect.");
                        // Cancelling through the progress bar raises OperationCanceledException,
                        // which reaches the dedicated catch below and produces the "Export was
                        // canceled" message.
                        await ExtractDiagramImagesAsync(changes, progressBar.CancellationToken);
                    }

                    // The connector refreshes its access token before the user is asked to
                    // confirm. A false result ends the export silently through the else branch.
                    if (await PerformSpecificConnectorTasksAsync(SpecificConnectorTaskAction.RefreshAccessToken, null, eaWrapper, progressBar))
                    {
                        progressBar.Hide();

                        // Statistics come from serverWrapper.Changes, the same object
                        // GetChangesAsync returned.
                        if (!await ShowStatisticsToUserAsync(ChangesViewModel.ActionType.Export, serverWrapper.Changes, diagramsOnly))
                        {
                            _eaOutputService.WriteOutput("Operation aborted by user");
                            return;
                        }

                        using (_appHelperService.ShowWaitCursor())
                        {
                            // The bar was hidden for the statistics dialog, so its text is updated
                            // and then it is shown again.
                            progressBar.Update("Saving to server");
                            progressBar.Show();
                            // Server save comes first; the package sync date and diagram hashes
                            // are written only after it succeeds.
                            await this.SaveServerModelAsync(selectedEaPackage, serverWrapper);
                            await this.UpdatePackageSyncInfoAsync(selectedEaPackage, diagramObjectHashes);
                            _eaOutputService.WriteOutput("Finished Export");
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                finally
                {
                    progressBar?.Dispose();
                }

                // Reached only when every step above completed; early returns skip the result
                // dialog.
                await this.ShowSyncResultToUserAsync(true, serverWrapper);
            }
            catch (OperationCanceledException) 
            {
                _eaOutputService.WriteOutput("Export was canceled");
                await _dialogService.MessageBox.ShowInfoAsync("Export was canceled.", "EaAddin Info");
            }
            catch (Exception ex)
            {
                // Uses _currentOperationInfo rather than the package guid, so the log names the
                // configured external id.
                _logger.Error(ex, $"ExportToServerAsync({_currentOperationInfo}) - Exception occured.");

                ErrorHandlerResult result;

                // Output window
                if (ex is ApiConnectorException exc)
                {
                    result = await _errorHandler.HandleErrorAsync(ex, _currentOperationInfo, false, exc.AdditoinalInfoLink);
                }
                else
                {
                    result = await _errorHandler.HandleErrorAsync(ex, _currentOperationInfo, false, null);
                }

                // Output is written here only if the error handler did not already write to the EA
                // output window.
                if (!result.EAOutputHandled)
                {
                    _eaOutputService.WriteOutput("Export error: " + result.Message);
                }
            }
            finally
            {
                try
                {
                    eaWrapper?.Dispose();
                    serverWrapper?.Dispose();
                    // Clears images extracted for this export. It shares the try with both Dispose
                    // calls, so an exception in either of those skips the cleanup and is only
                    // logged.
                    _diagramImagesExtractor.CleanupImagesFolder();
                }
                catch (Exception innerEx)
                {
                    _logger.Error(innerEx);
                }
            }
        }

        private async Task SaveServerModelAsync(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage, IExternalWrapper<TExternalId> serverWrapper)
        {
            // Times only the server save; the duration is logged at Debug level.
            var timer = Stopwatch.StartNew();
            await serverWrapper.SaveAsync();
            _logger.Debug("##Stopwatch## Syncing to server took: " + timer.ElapsedMilliseconds + "ms");
        }

        /// <summary>
        /// Checks if the fields required for exporting exist on the server.
        /// If fields are missing, an error is shown to the user.
        /// </summary>
        /// <param name="packageConfiguration"></param>
        /// <param name="mapping"></param>
        /// <returns>True if exporting may continue, false if exporting should be aborted.</returns>
        protected async Task<bool> CheckIfExternalFieldsExistAsync(TPackageConfiguration packageConfiguration, Map mapping)
        {
            // Uses the package configuration's external id to open a direct connection for this
            // check only; it is disposed when the method returns.
            var externalId = GetExternalId(packageConfiguration);

            using var externalServer = GetDirectServerConnection(externalId);
            // Returns one entry per mapped type that lacks required export fields. An empty result
            // lets the export continue.
            var typesWithMissingFields = await externalServer.CheckIfExportFieldsExistsAsync(mapping);
            if (typesWithMissingFields.Any())
            {
                // Each affected type is logged and written to the output window with its missing
                // field names, for example "Bug" with "A, B".
                foreach (var missingFields in typesWithMissingFields)
                {
                    _logger.Warn($"Workitem-Type '{missingFields.TypeName}' is missing required export field(s): {string.Join(", ", missingFields.MissingFields)}");
                    _eaOutputService.WriteOutput($"Workitem-Type '{missingFields.TypeName}' is missing required export field(s): {string.Join(", ", missingFields.MissingFields)}");
                }

                // A single error box covers all missing fields. false tells ExportToServerAsync to
                // abort before any model is loaded.
                await _dialogService.MessageBox.ShowErrorAsync(String.Format(Resources.MissingExternalExportFields, this._settingsService.ConnectorId), "EA Connector", "");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It reloads the package, fetches it again by guid so the
        /// tag writes target the current state, writes the sync date, writes diagram hashes only
        /// when given, and reloads again so the new tags are visible.
        /// </summary>
        private Task UpdatePackageSyncInfoAsync(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage, Dictionary<string, string> diagramObjectHashes)
        {
            return Task.Run(() =>
            {
                _appHelperService.EaRepository.ReloadPackage(selectedPackage.Id);
                var package = _appHelperService.EaRepository.GetPackageByGuid(selectedPackage.Guid, false);
                SetLastSyncDate(package);
                if (diagramObjectHashes != null)
                {
                    SetDiagramObjectHashes(package, diagramObjectHashes);
                }
                _appHelperService.EaRepository.ReloadPackage(selectedPackage.Id);
            });
        }

        /// <summary>
        /// Import overload: stamps the sync date without diagram hashes.
        /// </summary>
        private Task UpdatePackageSyncInfoAsync(MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package selectedPackage)
        {
            return UpdatePackageSyncInfoAsync(selectedPackage, null);
        }

        /// <summary>
        /// Refreshes open diagrams on a thread-pool thread, passing true to RefreshOpenDiagrams.
        /// </summary>
        private Task ExtractDiagramsAsync()
        {
            return Task.Run(() =>
            {
                _appHelperService.EaRepository.RefreshOpenDiagrams(true);
            });
        }

        /// <summary>
        /// Runs the same assignment and internal type checks as the inline checks in import and
        /// export, but throws a ConnectorException instead of showing dialogs.
        /// </summary>
        private void ValidateMappingRules(string mappingString, bool isExport)
        {
            var map = new Map(mappingString);
            var validationResult = map.ValidateMappingAssignments(isExport);
            validationResult.AddErrors(map.ValidateInternalTypes());
            if (!validationResult.IsValid)
            {
                var errorMessage = validationResult.GetErrorMessage(true);
                _logger.Error(errorMessage);
                throw new ConnectorException("Invalid Mapping: " + Environment.NewLine + errorMessage);
            }
        }

        protected async Task<Changes> GetChangesAsync(bool onlyDiagrams, AlraNex.Connect.Common.Connector.Contract.EnterpriseArchitectWrapperBase<TExternalId> eaWrapper,
            IExternalWrapper<TExternalId> serverWrapper,
            IExtendedProgressBarScope progressBar)
        {
            // Initialized so the log lines below have a value. If TakeChangesFromAsync throws, the
            // finally only stops the timer and the exception propagates.
            var changes = new Changes();
            var timer = Stopwatch.StartNew();

            try
            {
                _eaOutputService.WriteOutput("Compare EA and server data");
                progressBar.Update("Compare EA and server data");
                // onlyDiagrams limits the comparison to diagrams for diagram-only exports.
                await serverWrapper.TakeChangesFromAsync(eaWrapper.Facade, onlyDiagrams);
                changes = serverWrapper.Changes;
            }
            finally
            {
                timer.Stop();
            }

            _logger.Debug("##Stopwatch## Syncing EA to server: " + timer.ElapsedMilliseconds + "ms");
            _logger.Debug($"CountsOfChanges - {changes}");
            // Logs the diagram part of the server's changes so the diagrams to be exported can be
            // traced.
            _logger.Debug($"DiagramGuids:{serverWrapper.Changes.Diagrams}");

            return changes;
        }

        private async Task ExtractDiagramImagesAsync(Changes changes, CancellationToken cancellationToken)
        {
            _eaOutputService.WriteOutput("Extract diagram images. Depending on the number of diagrams this can take quite some time");
            // The folder is emptied before extraction, so images from an earlier export cannot mix
            // with this one.
            _diagramImagesExtractor.CleanupImagesFolder();
            _logger.Info($"Number of diagrams to extract: {changes.Diagrams.Created.Count() + changes.Diagrams.Updated.Count()}");
            _eaOutputService.WriteOutput($"Number of diagrams to extract: {changes.Diagrams.Created.Count() + changes.Diagrams.Updated.Count()}");

            var timer = Stopwatch.StartNew();
            try
            {
                // Only created and updated diagrams are counted above, and the whole Diagrams
                // change set is handed to the extractor together with the cancellation token.
                await _diagramImagesExtractor.ExtractDiagramsAsync(changes.Diagrams, cancellationToken);
            }
            catch (Exception cex) when (!(cex is System.OperationCanceledException))
            {
                _logger.Error(cex, "Extract diagrams failed.");
                throw;
            }
            finally
            {
                timer.Stop();
            }
            _logger.Debug($"##Stopwatch## Extract diagrams from EA took: {timer.ElapsedMilliseconds} ms");
            _eaOutputService.WriteOutput(-1, "Done");
        }

        /// <summary>
        /// Shows exactly one message, chosen in priority order: locked items, then field write
        /// permission errors, then general warnings or errors, then plain success. With no server
        /// wrapper nothing is shown.
        /// </summary>
        private async Task ShowSyncResultToUserAsync(bool isExport, IExternalWrapper<TExternalId> server = null)
        {
            // Check for success/warnings
            if (server != null)
            {
                // Builds the "Export to server" or "Import from server" prefix used by every
                // message below.
                var exportImport = (isExport) ? "Export to server" : "Import from server";

                if (server.SynchronisationResult.ItemIsLocked)
                {
                    await _dialogService.MessageBox.ShowMessageBoxAsync(
                        $"{exportImport} finished. Changes to locked elements were ignored.\n\n" +
                        $"Please check system output tab '{String.Format(Resources.AddinName, _settingsService.ProductDisplayName)}' for details.",
                        MessageIcon.Warning);
                }
                else if (server.SynchronisationResult.FieldWritePermissionsError)
                {
                    await _dialogService.MessageBox.ShowMessageBoxAsync(
                        $"{exportImport} finished. Changes to fields without write access were ignored.\n\n" +
                        $"Please check system output tab '{String.Format(Resources.AddinName, _settingsService.ProductDisplayName)}' for details.",
                        MessageIcon.Warning);
                }
                else if (server.SynchronisationResult.WarningOrError)
                {
                    await _dialogService.MessageBox.ShowMessageBoxAsync(
                        $"{exportImport} finished. Please check system output tab '{String.Format(Resources.AddinName, _settingsService.ProductDisplayName)}' for warnings.",
                        MessageIcon.Warning);
                }
                else
                {
                    await _dialogService.MessageBox.ShowMessageBoxAsync($"{exportImport} finished.", MessageIcon.Information);
                }
            }
        }

        #region ValidateMappingRules

        /// <summary>
        /// Public entry point: resolves a validator for the external id from the subclass, then
        /// runs the shared validation dialog flow.
        /// </summary>
        public Task ValidateMappingRulesAsync(TExternalId externalId, Map mapping, bool isExport)
        {
            return this.ValidateMappingRulesAsync(mapping, GetMappingValidator(externalId), isExport);
        }

        /// <summary>
        /// Runs a cancellable validation behind a progress bar, then shows the outcome. Three
        /// results are possible: the call failed (IsOk false), the mapping is valid, or it has
        /// problems that are listed.
        /// </summary>
        protected async Task ValidateMappingRulesAsync(Map mapping, IMappingValidator externalServer, bool isExport)
        {
            (MappingValidationState State, string Message) result;
            
            try
            {
                var progressBar = _dialogService.ShowExtendedProgressBar("Validate mapping...");
                try
                {
                    // Lets the user cancel from the bar; its token goes to the validator.
                    progressBar.AllowCancellation = true;
                    var validationResult = await externalServer.ValidateMappingAsync(mapping, isExport,
                        progressBar.CancellationToken);
                    if (!validationResult.IsOk)
                    {
                        // IsOk false means the validator could not produce a result, so its
                        // message is shown instead of mapping errors.
                        result = (MappingValidationState.Invalid, "Error validation mapping:" + Environment.NewLine + validationResult.Message);
                    }
                    else if (validationResult.Value.IsValid)
                    {
                        result = (MappingValidationState.Valid, "No errors found");
                    }
                    else
                    {
                        result = (MappingValidationState.Invalid, "Following mapping problems were found:" + Environment.NewLine + validationResult.Value.GetErrorMessage(true) + Environment.NewLine);
                    }
                }
                finally
                {
                    progressBar?.Dispose();
                }
            }
            catch (OperationCanceledException)
            {
                _eaOutputService.WriteOutput("Validation was canceled");
                await _dialogService.MessageBox.ShowInfoAsync("Validation was canceled.", "EaAddin Info");
                return;
            }
            catch (Exception ex)
            {
                // Any other exception becomes the Error state, so it is reported through the same
                // warning box as an invalid mapping.
                _logger.Error(ex, "ValidateMappingRulesAsync() - error happened");
                result = (MappingValidationState.Error, "Error happened: " + ex.Message);
            }

            switch (result.State)
            {
                // Valid results get an info box. Invalid, Error and any unexpected state are
                // written to the output window and shown as a warning.
                case MappingValidationState.Valid:
                    await _dialogService.MessageBox.ShowInfoAsync(result.Message, "Mapping Validation");
                    break;
                case MappingValidationState.Invalid:
                case MappingValidationState.Error:
                default:
                    _eaOutputService.WriteOutput(result.Message);
                    await _dialogService.MessageBox.ShowWarningAsync(result.Message, "Mapping Validation", "Ok");
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Tries to get the mapping configuration from the TaggedValues of the given Element
        /// </summary>
        /// <param name="selectedPackageElement"></param>
        /// <param name="projectNode"></param>
        /// <param name="mapppingContent"></param>
        /// <param name="isExport"></param>
        /// <returns></returns>
        protected bool TryGetMappingConfiguration(MelteBex.Components.EAAddinFramework.Contracts.Types.Element selectedPackageElement, out MelteBex.Components.EAAddinFramework.Contracts.Types.TaggedValue projectNode, out string mapppingContent, out bool isExport)
        {
            
            // projectNode and isExport are assigned before the checks, so they hold values even
            // when the method returns false. The mapping content is taken from the config tag's
            // Notes, not its Value.
            projectNode = EaTaggedValueHelper.GetTaggedValue(selectedPackageElement, EaTaggedValueHelper.ProjectTagName);
            var configNode = EaTaggedValueHelper.GetTaggedValue(selectedPackageElement, EaTaggedValueHelper.ConfigTagName);
            // isExport is true only when the element's effective direction is FromEa.
            isExport = EaTaggedValueHelper.GetDirectionEffective(selectedPackageElement) == AlraNex.Connect.Common.Addin.Configuration.Direction.FromEa;

            // Returns true only when the config tag has notes and the project tag has a value;
            // otherwise the mapping content is an empty string.
            if (configNode == null || string.IsNullOrEmpty(configNode.Notes) || projectNode == null
                || string.IsNullOrEmpty(projectNode.Value))
            {
                mapppingContent = string.Empty;
                return false;
            }

            mapppingContent = configNode.Notes;
            return true;
        }

        protected AlraNex.Connect.Common.Authentication.IServerAuthentication GetAuthenticationSettings()
        {
            // Reads the authentication from the active server in the current settings; import
            // places it in its load options.
            return _settingsService.Settings.ActiveServer.GetAuthentication();
        }

        private async Task ShowServerConnectionErrorAsync(ValidationResult result)
        {
            // The same state and message go to the log, the output window and an error box.
            _logger.Error($"Connection to server failed ({result.State}: '{result.Message}')");
            _eaOutputService.WriteOutput($"Connection to server failed  ({result.State}: '{result.Message}')");
            await this._dialogService.MessageBox.ShowErrorAsync($"Connection to server failed - {result.State}:{Environment.NewLine}'{result.Message}'", "EaAddin Error");
        }

        /// <summary>
        /// Routes the inherited output lines into the Enterprise Architect output window.
        /// </summary>
        protected override void OutputWriteLine(string line)
        {
            this._eaOutputService.WriteOutput(line);
        }

        protected async Task<string> GetBrowserUrlFromElementBaseAsync(AlraNex.Connect.Contract.IDirectServerConnection<TExternalId> directServerConnection, MelteBex.Components.EAAddinFramework.Contracts.Types.Repository.Package configuredPackage, MelteBex.Components.EAAddinFramework.Contracts.Types.IEABaseObj selectedElement,
            string projectTagName, System.Func<TExternalId, bool> isValidExternalId)
        {
            // take project from tagged value if exist:
            var configuredPackageElement = _appHelperService.EaRepository.GetElementFor(configuredPackage.Element, false);
            // The project tag is read from the configured package's element, not from the selected
            // element. It supplies both the project for the search and the project part of the
            // URL.
            var projectTag = EaTaggedValueHelper.GetTaggedValue(configuredPackageElement, projectTagName);
            // Without the project tag no URL can be built, so the method reports this and returns
            // an empty string, which every failure path here returns.
            if (projectTag == null)
            {
                this._eaOutputService.WriteOutput(
                    $"Open in {this._settingsService.ConnectorId} - can´t find {projectTagName} configuration");
                return "";
            }

            // Starts as the type's default (for example 0 for an int id or null for a string id);
            // isValidExternalId decides whether a found or parsed value counts as a real item.
            TExternalId externalId = default(TExternalId);

            // Only full elements get a "'Name': " prefix in output messages; other selected
            // objects get none.
            var eaElement = selectedElement as MelteBex.Components.EAAddinFramework.Contracts.Types.Element;
            string eaElementLabelString =
                (eaElement != null ? $"'{eaElement.Name}': " : String.Empty);

            var taggedElement = selectedElement as MelteBex.Components.EAAddinFramework.Contracts.Types.ITaggedObject;
            // Objects that cannot carry tagged values skip straight to the server search.
            var objTaggedElement = taggedElement != null ? EaTaggedValueHelper.GetTaggedValue(taggedElement, this.ExternalIdTagName) : null;
            if (!string.IsNullOrEmpty(objTaggedElement?.Value))
            {
                // Converts the tag text to TExternalId, for example "42" to 42 for an int id. Text
                // that does not parse throws from Convert.ChangeType and is not caught here.
                externalId = (TExternalId)Convert.ChangeType(objTaggedElement.Value, typeof(TExternalId));
            }
            else
            {
                // No stored id means the element was not imported, so it may have been exported;
                // the server is searched by the element's EA guid.
                this._eaOutputService.WriteOutput(
                    $"{eaElementLabelString}Not an imported {this._settingsService.ConnectorId} item. Searching for exported");

                // search by EA GUID
                using var waitCursorScope = this._appHelperService.ShowWaitCursor();
                (bool wasOk, TExternalId id, string message) getExternalIdResult =
                    await directServerConnection.FindExternalIdAsync(ReferenceTargetExternalGuid.Format(selectedElement.Guid, projectTag.Value, null));
                // A failed search reports the server's message and returns an empty string.
                if (!getExternalIdResult.wasOk)
                {
                    this._eaOutputService.WriteOutput(
                        $"{eaElementLabelString}Error searching for exported {this._settingsService.ConnectorId} item:\n{getExternalIdResult.message}");
                    return "";
                }

                // The search result's id is used as is; it is checked for validity below.
                externalId = getExternalIdResult.id;
            }

            // Covers both the parsed tag value and the search result, for example a default id
            // returned when nothing was found.
            if (!isValidExternalId(externalId))
            {
                this._eaOutputService.WriteOutput(
                    $"{eaElementLabelString}Cannot find imported nor exported {this._settingsService.ConnectorId} item.");
                return "";
            }

            // Builds the URL from the project tag value and the resolved id; it is logged and
            // written to the output window before being returned.
            string url =
                directServerConnection.GetExternalItemUrl(projectTag.Value, externalId);

            this._logger.Debug($"Open in {this._settingsService.ConnectorId}: {url}");
            this._eaOutputService.WriteOutput($"Open in {this._settingsService.ConnectorId}: {url}");
        
            return url;
        }
    }
}
