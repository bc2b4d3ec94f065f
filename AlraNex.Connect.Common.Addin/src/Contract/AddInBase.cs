/*
 * Turns this class into the base of an EA add-in that hooks the host's lifecycle events, builds
 * the add-in's main menu and sends each menu click to a connector or helper service. The
 * constructor wires the event handlers and then starts a background task that loads user settings
 * and builds the menu. The menu-ready event gates the later insertion of the update item. When the
 * host reports the repository as ready, the repository is handed to the helper service, the link
 * client starts, the license is checked and the derived class sets up its connector features.
 * Post-initialization then checks for updates and may show the what's-new dialog. Click handlers
 * start their async work through TaskMonitor with an error-logging callback and usually finish by
 * bringing the EA window back to the front.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Base;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.Licensing;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Addin.Update;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Settings;
using AlraNex.Connect.EALinkService.Client;
using MelteBex.Components.AboutBox;
using MelteBex.Components.AboutBox.Contracts;
using MelteBex.Components.EAAddinFramework.Addin;
using MelteBex.Components.EAAddinFramework.Addin.Menu;
using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog;
using Sharpnado.Tasks;
using Telerik.Licensing;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Addin.Contract
{
    /**
     *  Call to EA IRepository internals over link client may cause a deadlock
     *  https://sparxsystems.com/forums/smf/index.php?topic=57451.
     *  See also "55a - Asynchronicity":
     *  https://sparxsystems.com/enterprise_architect_user_guide/17.0/automation_and_scripting/scripting_programming.html#55
     *  in order to prevent such you have to call internal repository methods inside an EA Timer
     *  and if such methods are called from a different Process: get them delegated via pipe.
     *
     *  So use methods like _appHelperService.InvokeOnUIThread for operations accessing the IRepository object
     */

    public abstract class AddInBase<TExternalId, TPackageConfiguration, TUserSettings, TServerSetting, TServerInfo>
        : EAAddinBase, IAddIn<TExternalId, TPackageConfiguration>
        where TPackageConfiguration : class, IPackageConfiguration
        where TUserSettings : UserSettings<TServerSetting>, new()
        where TServerSetting : class, IServerSetting, new()
        where TServerInfo : class, IServerInfo
    {
        #region var

        /// <summary>
        /// Protected so derived add-ins log through the same class logger.
        /// </summary>
        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly IAddinLicensing _addinLicensing;
        private readonly string _loglevel = string.Empty;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Guards only the check-and-add on _runningOpenExternalApplications, so two
        /// near-simultaneous open requests for one object cannot both pass the Contains test.
        /// </summary>
        private readonly AsyncLock _serializeOpenElementInBrowser;
        /// <summary>
        /// Set when InitMenu finishes, including when it throws, because it is set in a finally
        /// block. Being a manual-reset event, it stays set, so any later wait in
        /// ShowUpdatesAvailableMenuItem returns at once.
        /// </summary>
        private readonly AsyncManualResetEvent _eaMenuInitialized;
        /// <summary>
        /// Ids of EA objects whose browser launch is in progress; a second request for an id
        /// already in this set is dropped rather than queued.
        /// </summary>
        private readonly HashSet<int> _runningOpenExternalApplications;

        protected readonly IServerInfoService<TServerInfo> _serverInfoService;
        protected readonly ISettingsService<TUserSettings, TServerSetting> _settingsService;
        protected readonly IAppHelperService _appHelperService;
        protected readonly IDialogService<TUserSettings, TServerSetting> _dialogService;
        protected readonly IPathProviderService _pathProviderService;
        protected readonly IEaOutputService _eaOutputService;
        protected readonly INameAndLinkService _nameAndLinkService;

        /// <summary>
        /// Created on the first AddInInitialized call and reused if that event is raised again;
        /// disposed in OnEADisconnect.
        /// </summary>
        private LinkClient _linkClient;
        /// <summary>
        /// Parent of every add-in menu item; null until InitMenu runs on the background init task.
        /// </summary>
        private EAMenuItem _subMenu;
        /// <summary>
        /// Result of the update check; stays null if the check throws. Every consumer checks it
        /// first, either directly or through the EAPostInitializedAsync guard.
        /// </summary>
        private UpdateResponse? _updateResponse;
        /// <summary>
        /// Rebuilt on every context item change; before the first change it is null, and
        /// SetMenuItemState then reports Disabled.
        /// </summary>
        private MenuItemStateEvaluator _menuItemStateEvaluator;

        #endregion

        #region properties

        /// <summary>
        /// Tag name handed to MenuItemStateEvaluator, which uses it when judging the current
        /// selection.
        /// </summary>
        protected abstract string ExternalIdTagName { get; }

        public IConnectorMappingStore<TExternalId, TPackageConfiguration> Connector { get; set; }
        public IErrorHandler ErrorHandler { get; set; }

        #endregion

        /// <summary>
        /// The order of steps matters here. Extract mode ends the process before anything is wired.
        /// A logging failure is shown to the user but does not stop construction. Host events are
        /// subscribed before InitAddInAsync is started, and InitAddInAsync is not awaited, so the
        /// constructor returns while settings and the menu are still loading.
        /// </summary>
        protected AddInBase(
            IErrorHandler errorHandler,
            ISettingsService<TUserSettings, TServerSetting> settingsService,
            IConnectorMappingStore<TExternalId, TPackageConfiguration> connector,
            IAppHelperService appHelperService,
            IDialogService<TUserSettings, TServerSetting> dialogService,
            IAddinLicensing addinLicensing,
            ILoggerFactory loggerFactory,
            IPathProviderService pathProviderService,
            IEaOutputService eaOutput,
            INameAndLinkService nameAndLinkService,
            IServerInfoService<TServerInfo> serverInfoService,
            IServiceProvider serviceProvider)
            : base(loggerFactory)
        {
            _serializeOpenElementInBrowser = new AsyncLock();
            _eaMenuInitialized = new AsyncManualResetEvent();

            // Environment.Exit ends the process at once, so no field assignment, event
            // subscription or background init below ever runs in this mode.
            if (appHelperService.ExtractSingleExeMode)
            {
                // In extract mode do not execute anything but that one step
                Environment.Exit(0);
            }

            _eaOutputService = eaOutput;
            ErrorHandler = errorHandler;
            _settingsService = settingsService;
            Connector = connector;
            _appHelperService = appHelperService;
            _dialogService = dialogService;
            _addinLicensing = addinLicensing;
            // Each license update re-logs the feature set through SetLicensedFeatures.
            _addinLicensing.LicenseUpdated += SetLicensedFeatures;
            _serviceProvider = serviceProvider;
            _pathProviderService = pathProviderService;
            _nameAndLinkService = nameAndLinkService;
            _serverInfoService = serverInfoService;

            try
            {
                // Logging is initialized before system info is logged; that logging then runs in
                // the background, and any failure only reaches the error callback.
                Logging.InitLogging();
                _ = TaskMonitor.Create(Logging.LogSystemInfoAsync(GetExecutingAddinAssembly()), null, t => _logger.Error(t.Exception, "Error running LogSystemInfoAsync"));
                TelerikLicensing.Register("<TELERIK_LICENSE_KEY>");
            }
            catch (Exception e)
            {
                // The error box is shown without awaiting it, and construction continues, so the
                // add-in still loads even when logging could not be set up.
                _ = TaskMonitor.Create(_dialogService.MessageBox.ShowErrorAsync(e.Message, Resources.InitializeLoggerErrorCaption), null, t => _logger.Error(t.Exception, "Error initializing Addin"));
            }

            // These handlers run later, when the base class raises its events; none of them runs
            // during construction.
            base.AddinReadyForUse += AddInInitialized;
            base.PostInitialized += EAPostInitialized;
            base.FileOpen += OnFileOpened;
            base.Disconnect += OnEADisconnect;
            base.ContextItemChanged += AddInContextItemChanged;
            // A shutdown request from the base terminates the whole host process with exit code 0.
            base.ShutdownAction = () => Environment.Exit(0);

            // Process-wide hook; the handler logs, flushes NLog so the fatal entry is written
            // before a terminating runtime goes down, and refocuses EA.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

            _runningOpenExternalApplications = new HashSet<int>();

            // for properly resolving "Connection Timeout" vs "Keine Verbindung" in browser
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
            Environment.SetEnvironmentVariable("SQLite_NoConfigure", "1");

            // Fire-and-forget: a failure in settings loading or menu building surfaces only
            // through this logging callback.
            _ = TaskMonitor.Create(InitAddInAsync(), null, t => _logger.Error(t.Exception, "Error initializing Addin"));
        }

        /// <summary>
        /// Called from AddInInitialized after the repository is set and the license is checked, so
        /// implementations can rely on both.
        /// </summary>
        protected abstract void InitializeConnectorFeatures();

        /// <summary>
        /// Used both for system info logging at startup and as the source for the About box.
        /// </summary>
        protected abstract Assembly GetExecutingAddinAssembly();

        /// <summary>
        /// Runs on a thread-pool thread so the constructor is not blocked. Settings must load
        /// before InitMenu, because the menu reads ProductDisplayName and NeverShowWhatsNew. If
        /// loading throws, InitMenu is skipped and _eaMenuInitialized never gets set.
        /// </summary>
        private async Task InitAddInAsync()
        {
            _logger.Info("InitAddInAsync() - entering...");
            try
            {
                await Task.Run(async () =>
                {
                    await _settingsService.LoadUserSettingsAsync();
                    InitMenu();
                });
            }
            finally
            {
                _logger.Info("InitAddInAsync() - exit.");
            }
        }

        /// <summary>
        /// Captures a snapshot of the tree selection, the repository and the suspected-flag
        /// setting. SetMenuItemState reads this snapshot until the next context change replaces it.
        /// </summary>
        private void AddInContextItemChanged(object sender, ContextItemResultEventArgs e)
        {
            _menuItemStateEvaluator = new MenuItemStateEvaluator(Repository.GetTreeSelectedObject(), Repository, _settingsService.Settings.UseSuspectedFlagOnConnectors, ExternalIdTagName,
                _settingsService.ProductDisplayName);
        }

        /// <summary>
        /// A failed check is only logged and leaves _updateResponse as it was, which is null on the
        /// first run, so later update and what's-new steps are skipped.
        /// </summary>
        private async Task InitUpdateServiceAsync()
        {
            try
            {
                // The check is keyed by the connector id from settings; a new service is built on
                // each call.
                var service = new UpdateCheckService(_settingsService.ConnectorId);

                _updateResponse = await service.CheckAsync();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error init update service");
            }
        }

        /// <summary>
        /// Sets the repository on the helper service first, since later services reach EA through
        /// it. Then it logs EA info, starts the link client, checks the license and runs connector
        /// feature setup. Any exception is logged as a warning and rethrown to the base class.
        /// </summary>
        private void AddInInitialized(object sender, EventArgs e)
        {
            _logger.Info("AddInInitialized() - entering...");
            try
            {
                _appHelperService.SetEaRepository(Repository);

                Logging.LogEaInfo(Repository);

                // The null check keeps a second ready event from creating a second client.
                if (_linkClient == null)
                {
                    _linkClient = new LinkClient(Repository, _appHelperService.EaProcessId);
                }

                // Started without awaiting and without an error callback, so start-up faults of
                // the client are not logged here.
                _ = TaskMonitor.Create(_linkClient.StartAsync());

                _addinLicensing.CheckLicense();
                InitializeConnectorFeatures();
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "AddInInitialized() - error happened.");
                throw;
            }
            finally
            {
                _logger.Info("AddInInitialized() - exit.");
            }
        }

        /// <summary>
        /// Writes to the EA output window synchronously, then hands the update and what's-new work
        /// to a background task.
        /// </summary>
        private void EAPostInitialized(object sender, EventArgs e)
        {
            // Try writing to the output window in EA
            _eaOutputService.AddinInitialized();

            // Only 32-bit EA processes get this notice, which includes the roadmap link from the
            // name service.
            if (_appHelperService.EaProcessIs32bit)
            {
                _eaOutputService.WriteOutput("We will stop supporting EA 32 bit with the next release of AlraNex.Connect. " +
                                             $"For more information see {_nameAndLinkService.GetRoadmapLink()}");
            }

            _ = TaskMonitor.Create(EAPostInitializedAsync, null, t => _logger.Error(t.Exception, "EAPostInitialized() - error happened"));
        }

        /// <summary>
        /// Does nothing unless the update check produced a response and the repository has been
        /// set. It shows the update item if needed, then waits 5 seconds before the what's-new
        /// check, and finally stores the installed version. Storing the version last matters:
        /// CheckIfNewVersionInstalledAsync compares against the stored version, so writing it
        /// earlier would hide a version change.
        /// </summary>
        private async Task EAPostInitializedAsync()
        {
            _logger.Info("EAPostInitializedAsync() - entering...");
            try
            {
                await InitUpdateServiceAsync();

                if (_updateResponse != null && _appHelperService.IsEaRepositorySet())
                {
                    var settings = _settingsService.Settings;

                    // The property pattern also fails when Settings is null, so a missing settings
                    // object suppresses the update item.
                    if (settings is { SuppressUpdateAvailableInfo: false } && _updateResponse.UpdateAvailable)
                    {
                        await ShowUpdatesAvailableMenuItem();
                    }

                    if (!_settingsService.Settings.NeverShowWhatsNew)
                    {
                        // A fixed 5-second pause before the what's-new check.
                        await Task.Delay(TimeSpan.FromSeconds(5));
                        await CheckIfNewVersionInstalledAsync();
                    }

                    // Runs whether or not the what's-new dialog was shown, so the next start
                    // compares against this version.
                    await _settingsService.SetVersionInSettingFileAsync(_updateResponse.InstalledVersion);
                }
            }
            catch (Exception e)
            {
                _logger.Warn(e, "EAPostInitializedAsync() - error happened.");
            }
            finally
            {
                _logger.Info("EAPostInitializedAsync() - exit.");
            }
        }

        /// <summary>
        /// If the installed version differs from the stored one, the don't-show-again flag is
        /// cleared first, so a new version always qualifies for the dialog. Before showing it, the
        /// method polls every 3 seconds until EA's window is ready and no add-in dialog or message
        /// box is open. A timeout becomes a warning and the dialog is skipped.
        /// </summary>
        private async Task CheckIfNewVersionInstalledAsync()
        {
            try
            {
                if (!_updateResponse.InstalledVersion.Equals(_settingsService.Settings.InstalledVersion))
                {
                    // reset 'DontShowAgain option' on new version
                    await _settingsService.SetDontShowAgainInSettingFileAsync(false);
                }

                if (!_settingsService.Settings.DontShowWhatsNewAgainForCurrentVersion)
                {
                    _logger.Info("CheckIfNewVersionInstalledAsync() - Check if EA window is ready...");
                    // One token covers both wait loops, so 120 seconds is the total budget. For
                    // example, if EA becomes ready after 100 s, only about 20 s remain for open
                    // dialogs to close.
                    using var cancelationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(120));
                    var token = cancelationTokenSource.Token;
                    // The token is checked only between polls, so the real timeout can overrun 120
                    // s by up to one 3-second delay plus one readiness call.
                    while (!await _appHelperService.IsEaWindowReadyAsync())
                    {
                        token.ThrowIfCancellationRequested();
                        await Task.Delay(TimeSpan.FromSeconds(3)).ConfigureAwait(false);
                    }
                    _logger.Info("CheckIfNewVersionInstalledAsync() - Check if any addin dialog or messagbox is open...");
                    while (_dialogService.IsDialogActive || _dialogService.MessageBox.IsMessageBoxActive)
                    {
                        token.ThrowIfCancellationRequested();
                        await Task.Delay(TimeSpan.FromSeconds(3)).ConfigureAwait(false);
                    }
                    _logger.Info("CheckIfNewVersionInstalledAsync() - No dialogs open and EA is ready, show 'WhatsNew'-Dialog");
                    await _dialogService.ShowWhatsNewWindowAsync(_updateResponse.InstalledVersion);
                }
            }
            catch (OperationCanceledException)
            {
                _logger.Warn("CheckIfNewVersionInstalledAsync() - timeout occured on waiting for EA and dialogs");
            }
            catch (Exception e)
            {
                _logger.Error(e, "CheckIfNewVersionInstalledAsync() - Error check if new version is installed");
            }
        }

        /// <summary>
        /// Only called when an update is available. It waits until InitMenu has created _subMenu,
        /// then appends a separator and the update item at indices 900 and 901, after the About
        /// item at 899. The state handler always adds Checked and never goes through
        /// SetMenuItemState, so license state does not gate this item.
        /// </summary>
        private async Task ShowUpdatesAvailableMenuItem()
        {
            await _eaMenuInitialized.WaitAsync();

            var separator900 = new EAMenuItem(_subMenu, "-", MenuLocation.MainMenu);
            separator900.ItemIndex = "900";
            var menuItemUpd = new EAMenuItem(_subMenu, "Update available", MenuLocation.MainMenu);
            menuItemUpd.Click += UpdateAvailableMenuItemOnClick;
            menuItemUpd.GetMenuState += (sender, e) => e.State |= MenuStates.Checked;
            menuItemUpd.ItemIndex = "901";
        }

        /// <summary>
        /// Reads the field once into a local, so the null check and the use see the same value. The
        /// field is null when the update check failed, and then there is no version to show.
        /// </summary>
        private void WhatsNewOnClick(object sender, EventArgs e)
        {
            var updateResponse = _updateResponse;
            if (updateResponse == null)
            {
                _logger.Warn("WhatsNewOnClick() - no update information available.");
                return;
            }

            _ = TaskMonitor.Create(_dialogService.ShowWhatsNewWindowAsync(updateResponse.InstalledVersion), null, t => _logger.Error(t.Exception, "WhatsNewOnClick() - error happened"));
        }

        /// <summary>
        /// Runs on a thread-pool task. The connection string check's result is discarded; it is
        /// started only for its own side effects.
        /// </summary>
        private void OnFileOpened(object sender, EventArgs e)
        {
            _ = TaskMonitor.Create(Task.Run(() =>
            {
                _eaOutputService.OnEAFileOpened();
                _ = _pathProviderService.ConnectionStringIsValidAsync(true, false);
            }));
        }

        /// <summary>
        /// The link client is disposed before shutdown is forced. An exception from ForceShutdown
        /// is logged as a warning rather than propagated into the host's disconnect call.
        /// </summary>
        private void OnEADisconnect(object sender, EventArgs e)
        {
            _linkClient?.Dispose();
            try
            {
                ForceShutdown();
            }
            catch (Exception ex)
            {
                _logger.Warn(ex.ToString());
            }
        }

        /// <summary>
        /// ExceptionObject is typed as object, hence the cast. The log entry records whether the
        /// runtime is terminating.
        /// </summary>
        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = (Exception)e.ExceptionObject;
            _logger.Fatal(exception, $"Unhandled exception occurred. Runtime terminating: {e.IsTerminating}");
            // Flushing here lets buffered NLog targets write the fatal entry before the process
            // may end.
            LogManager.Flush();
            _appHelperService.SetForgroundWindowToEa();
        }

        /// <summary>
        /// Virtual so derived add-ins can change the handler. The tree selection is read at click
        /// time, before the async work starts.
        /// </summary>
        protected virtual void RemoveDeletedElementsOnClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(RemoveDeletedElementsAsync(Repository.GetTreeSelectedObject(true)), null, t => _logger.Error(t.Exception, "RemoveDeletedElementsOnClick() - error"));
        }

        /// <summary>
        /// Same pattern as RemoveDeletedElementsOnClick, but it routes to the stereotype
        /// unassignment.
        /// </summary>
        protected virtual void UnassignDeletedElementsOnClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(UnassignStereotypeAsync(Repository.GetTreeSelectedObject(true)), null, t => _logger.Error(t.Exception, "UnassignDeletedElementsOnClick() - error"));
        }

        /// <summary>
        /// Acts only when the selection is a package; elements or diagrams are ignored silently. If
        /// the user declines to save changed diagrams, nothing happens. After removal, the package
        /// is reloaded before open diagrams are refreshed, so the diagrams show the reloaded
        /// contents.
        /// </summary>
        private async Task RemoveDeletedElementsAsync(EAObject e)
        {
            if (e?.Package == null)
            {
                return;
            }

            var saveChanges = await _dialogService.SavedAllChangedDiagramsAsync();
            if (!saveChanges)
            {
                return;
            }

            // The service is resolved per call from the container rather than held as a field.
            var modifyDeletedItemService = _serviceProvider.GetRequiredService<IDeletedElementService>();
            await modifyDeletedItemService.RemoveItemAsync(e.Package);
            RefreshCache(e.Package);
            RefreshOpenDiagrams();
        }

        /// <summary>
        /// Same save guard as RemoveDeletedElementsAsync, but no package reload follows the
        /// unassignment; only open diagrams are refreshed.
        /// </summary>
        private async Task UnassignStereotypeAsync(EAObject e)
        {
            if (e?.Package == null)
            {
                return;
            }

            var saveChanges = await _dialogService.SavedAllChangedDiagramsAsync();
            if (!saveChanges)
            {
                return;
            }

            var modifyDeletedItemService = _serviceProvider.GetRequiredService<IDeletedElementService>();
            await modifyDeletedItemService.UnassignStereotypeAsync(e.Package);
            RefreshOpenDiagrams();
        }

        /// <summary>
        /// Same path as Export, with attachDiagrams set to true.
        /// </summary>
        private void AttachDiagramsToServerClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(ExportAsync(Repository.GetTreeSelectedPackage(AnswerOptions.Default), true), null, t => _logger.Error(t.Exception, "AttachDiagramsToServerClick() - error happened"));
        }

        /// <summary>
        /// The click location decides the target. From a diagram context it uses the open diagram
        /// and the Diagram overload; otherwise it uses the tree selection and the EAObject
        /// overload.
        /// </summary>
        private void RemoveSuspectedFlagFromLinksOnClick(object sender, MenuClickEventArgs e)
        {
            if (e.Info.Location == ((MenuLocation)EAMenuLocation.MENU_LOCATION_DIAGRAM).ToString())
            {
                _ = TaskMonitor.Create(RemoveSuspectedFlagFromLinksAsync(Repository.GetCurrentDiagram(true)), null, t => _logger.Error(t.Exception, "RemoveSuspectedFlagFromLinksOnClick() - error"));
                return;
            }

            _ = TaskMonitor.Create(RemoveSuspectedFlagFromLinksAsync(Repository.GetTreeSelectedObject(true)), null, t => _logger.Error(t.Exception, "RemoveSuspectedFlagFromLinksOnClick() - error"));
        }

        /// <summary>
        /// Checks the selection in a fixed order: package, then element, then diagram. The first
        /// match wins, and its scope decides the reload: the package itself, the element's owning
        /// package, or the diagram. A selection with none of these only refreshes open diagrams.
        /// Errors go to ErrorHandler, and EA is brought to the front in every case.
        /// </summary>
        private async Task RemoveSuspectedFlagFromLinksAsync(EAObject eaObject)
        {
            try
            {
                var saveChanges = await _dialogService.SavedAllChangedDiagramsAsync();
                if (!saveChanges)
                {
                    return;
                }

                var suspectedFlagService = _serviceProvider.GetRequiredService<ISuspectedFlagService>();

                if (eaObject?.Package != null)
                {
                    suspectedFlagService.RemoveSuspectedFlags(eaObject.Package);
                    Repository.ReloadPackage(eaObject.Package.Id);
                }
                else if (eaObject?.Element != null)
                {
                    suspectedFlagService.RemoveSuspectedFlags(eaObject.Element);
                    Repository.ReloadPackage(eaObject.Element.PackageID);
                }
                else if (eaObject?.Diagram != null)
                {
                    suspectedFlagService.RemoveSuspectedFlags(eaObject.Diagram);
                    Repository.ReloadDiagram(eaObject.Diagram.Id);
                }

                RefreshOpenDiagrams();
            }
            catch (Exception e)
            {
                _logger.Error(e, "RemoveSuspectedFlagFromLinks (EAObject)");
                await ErrorHandler.HandleErrorAsync(e);
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        /// <summary>
        /// Diagram overload. There is no reload step, only a refresh of open diagrams; the error
        /// and foreground handling match the EAObject overload.
        /// </summary>
        private async Task RemoveSuspectedFlagFromLinksAsync(Diagram diagram)
        {
            try
            {
                var saveChanges = await _dialogService.SavedAllChangedDiagramsAsync();
                if (!saveChanges)
                {
                    return;
                }

                var suspectedFlagService = _serviceProvider.GetRequiredService<ISuspectedFlagService>();
                suspectedFlagService.RemoveSuspectedFlags(diagram);
                RefreshOpenDiagrams();
            }
            catch (Exception e)
            {
                _logger.Error(e, "RemoveSuspectedFlagFromLinks (Diagram)");
                await ErrorHandler.HandleErrorAsync(e);
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        /// <summary>
        /// A null package is ignored, so callers can pass a selection's package without checking
        /// it.
        /// </summary>
        private void RefreshCache(Package package)
        {
            if (package == null)
            {
                return;
            }

            _logger.Debug($"Reload package '{package.Name}'");
            Repository.ReloadPackage(package.Id);
        }

        private void RefreshOpenDiagrams()
        {
            _logger.Debug("Refresh open diagrams");
            Repository.RefreshOpenDiagrams(true);
        }

        /// <summary>
        /// Single state handler for most menu items. The extended-logging item, matched by display
        /// name, is always enabled and shows Checked while extended logging is on. Every other item
        /// starts as Disabled and stays so without a valid license. With a valid license, the
        /// current MenuItemStateEvaluator decides, and Disabled is used while no evaluator exists
        /// yet.
        /// </summary>
        private void SetMenuItemState(object a, PluginMenuStateEventArgs b)
        {
            if (a is EAMenuItem { Name: var s } && s == Resources.MenuExtendedLogging)
            {
                // always enable extended logging menu item
                b.State = MenuStates.Enabled;
                if (Logging.IsExtendedLoggingEnabled)
                {
                    b.State |= MenuStates.Checked;
                }
            }
            else
            {
                b.State = MenuStates.Disabled;
                if (!_addinLicensing.IsLicenseValid)
                {
                    return;
                }

                if (a is EAMenuItem menu)
                {
                    b.State = _menuItemStateEvaluator?.SetMenuItemState(menu) ?? MenuStates.Disabled;
                    _logger.Trace($"{menu.Name}: {b.State}");
                }
            }
        }

        /// <summary>
        /// Builds the whole menu tree under one top-level item. Each ItemIndex string sets the
        /// item's position; for example, 001 to 003 are the server actions, 020 to 024 the link and
        /// deletion tools, and 896 to 899 help, license, what's new and about. Index 900 and above
        /// is left free for the update item. The finally block signals _eaMenuInitialized even if
        /// building fails, so waiters are never blocked forever.
        /// </summary>
        private void InitMenu()
        {
            try
            {
                _subMenu = new EAMenuItem(this, string.Format(Resources.MenuTitle, _settingsService.ProductDisplayName), MenuLocation.MainMenu);
                var menuItemImport = new EAMenuItem(_subMenu, string.Format(Resources.MenuImport, _settingsService.ProductDisplayName), MenuLocation.MainMenu);
                menuItemImport.Click += ImportFromServerMenuItemOnClick;
                menuItemImport.GetMenuState += SetMenuItemState;
                menuItemImport.ItemIndex = "001";
                var menuItemExport = new EAMenuItem(_subMenu, string.Format(Resources.MenuExport, _settingsService.ProductDisplayName), MenuLocation.MainMenu);
                menuItemExport.Click += ExportToServerMenuItemOnClick;
                menuItemExport.GetMenuState += SetMenuItemState;
                menuItemExport.ItemIndex = "002";
                var menuItemAttachDiagramsToServer = new EAMenuItem(_subMenu, string.Format(Resources.MenuAttachDiagramsToServer, _settingsService.ProductDisplayName), MenuLocation.MainMenu);
                menuItemAttachDiagramsToServer.Click += AttachDiagramsToServerClick;
                menuItemAttachDiagramsToServer.GetMenuState += SetMenuItemState;
                menuItemAttachDiagramsToServer.ItemIndex = "003";

                // A "-" caption makes this item a separator; its index places it between groups.
                var separator020 = new EAMenuItem(_subMenu, "-", MenuLocation.MainMenu);
                separator020.ItemIndex = "020";
                var menuItemRemoveSuspectedFlag = new EAMenuItem(_subMenu, Resources.MenuSuspectedFlagRemoval, MenuLocation.MainMenu);
                menuItemRemoveSuspectedFlag.ItemIndex = "021";
                menuItemRemoveSuspectedFlag.GetMenuState += SetMenuItemState;
                menuItemRemoveSuspectedFlag.ClickAsync += RemoveSuspectedFlagFromLinksOnClick;

                var menuItemDeletedElements = new EAMenuItem(_subMenu, Resources.MenuDeletedElements, MenuLocation.MainMenu);
                menuItemDeletedElements.ItemIndex = "022";
                menuItemDeletedElements.GetMenuState += SetMenuItemState;

                // These two items are children of the deleted-elements submenu, not of _subMenu.
                var menuItemUnassignDelStereo = new EAMenuItem(menuItemDeletedElements, Resources.MenuUnassignDeletedStereotype, MenuLocation.MainMenu);
                menuItemUnassignDelStereo.ItemIndex = "023";
                menuItemUnassignDelStereo.GetMenuState += SetMenuItemState;
                menuItemUnassignDelStereo.ClickAsync += UnassignDeletedElementsOnClick;
                var menuItemRemoveDelElements = new EAMenuItem(menuItemDeletedElements, Resources.MenuDeleteElementsFromProject, MenuLocation.MainMenu);
                menuItemRemoveDelElements.ItemIndex = "024";
                menuItemRemoveDelElements.GetMenuState += SetMenuItemState;
                menuItemRemoveDelElements.ClickAsync += RemoveDeletedElementsOnClick;

                var separator030 = new EAMenuItem(_subMenu, "-", MenuLocation.MainMenu);
                separator030.ItemIndex = "030";
                var menuItemOpenElementInBrowser = new EAMenuItem(_subMenu, string.Format(Resources.MenuOpenInBrowser, _settingsService.ProductDisplayName), MenuLocation.MainMenu);
                menuItemOpenElementInBrowser.ClickAsync += OpenElementInBrowserClick;
                menuItemOpenElementInBrowser.GetMenuState += SetMenuItemState;
                menuItemOpenElementInBrowser.ItemIndex = "031";
                var menuItemUpdateMappingForPackage = new EAMenuItem(_subMenu, Resources.MenuUpdateMappingForPackage, MenuLocation.MainMenu);
                menuItemUpdateMappingForPackage.Click += UpdateMappingForPackageOnClick;
                menuItemUpdateMappingForPackage.GetMenuState += SetMenuItemState;
                menuItemUpdateMappingForPackage.ItemIndex = "032";
                var menuItemValidateMappingForPackage = new EAMenuItem(_subMenu, Resources.MenuValidateMappingForPackage, MenuLocation.MainMenu);
                menuItemValidateMappingForPackage.Click += ValidateMappingForPackageOnClick;
                menuItemValidateMappingForPackage.GetMenuState += SetMenuItemState;
                menuItemValidateMappingForPackage.ItemIndex = "033";
                // No GetMenuState handler is attached, so server settings remain reachable without
                // a valid license or selection; the same holds for the diagnostics, help, license,
                // what's-new and About items.
                var menuItemSettings = new EAMenuItem(_subMenu, string.Format(Resources.MenuServerSettings, _settingsService.ProductDisplayName), MenuLocation.MainMenu);
                menuItemSettings.Click += SettingsOnClick;
                menuItemSettings.ItemIndex = "034";

                var separator040 = new EAMenuItem(_subMenu, "-", MenuLocation.MainMenu);
                separator040.ItemIndex = "040";
                var menuItemDiagnostics = new EAMenuItem(_subMenu, Resources.MenuDiagnostics, MenuLocation.MainMenu);
                menuItemDiagnostics.ItemIndex = "041";
                var menuItemExportLogs = new EAMenuItem(menuItemDiagnostics, Resources.MenuExportLogFiles, MenuLocation.MainMenu);
                menuItemExportLogs.Click += ExportLogFilesOnClick;
                menuItemExportLogs.ItemIndex = "042";
                var menuItemEnableExtendedLogging = new EAMenuItem(menuItemDiagnostics, Resources.MenuExtendedLogging, MenuLocation.MainMenu);
                menuItemEnableExtendedLogging.Click += EnableExtendedLoggingOnClick;
                menuItemEnableExtendedLogging.GetMenuState += SetMenuItemState;
                menuItemEnableExtendedLogging.ItemIndex = "043";

                var separator099 = new EAMenuItem(_subMenu, "-", MenuLocation.MainMenu);
                separator099.ItemIndex = "099";
                var menuItemHelpMainPage = new EAMenuItem(_subMenu, Resources.HelpPage_MainPage_Text, MenuLocation.MainMenu);
                menuItemHelpMainPage.Click += OpenMainPageMenuItemOnClick;
                menuItemHelpMainPage.ItemIndex = "896";
                var menuItemLicense = new EAMenuItem(_subMenu, "License", MenuLocation.MainMenu);
                menuItemLicense.Click += MainLicenseOnClick;
                menuItemLicense.ItemIndex = "897";

                // The menu is built only once, in InitAddInAsync, so this setting decides whether
                // the item exists for the whole session.
                if (!_settingsService.Settings.NeverShowWhatsNew)
                {
                    var menuItemWhatsNew = new EAMenuItem(_subMenu, "What's new?", MenuLocation.MainMenu);
                    menuItemWhatsNew.Click += WhatsNewOnClick;
                    menuItemWhatsNew.ItemIndex = "898";
                }

                var menuItemAbout = new EAMenuItem(_subMenu, Resources.MenuAbout, MenuLocation.MainMenu);
                menuItemAbout.Click += OnAboutMenuClick;
                menuItemAbout.ItemIndex = "899";
            }
            finally
            {
                _eaMenuInitialized.Set();
            }
        }

        private void UpdateMappingForPackageOnClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(UpdateMappingForPackage(), null, t => _logger.Error(t.Exception, "UpdateMappingForPackageOnClick() - error"));
        }

        /// <summary>
        /// First checks the connection string and the settings. If a higher package carries the
        /// server configuration, the user is asked to continue there. Then the package's element is
        /// looked up, and a locked element stops the work with a warning. Errors are logged and
        /// passed to ErrorHandler.
        /// </summary>
        private async Task UpdateMappingForPackage()
        {
            try
            {
                if (await _pathProviderService.ConnectionStringIsValidAsync(false, false) &&
                    await CheckParameters())
                {
                    var currentSelectedPackage = Repository.GetTreeSelectedPackage();
                    var parent = EaHelper.FindPackageWithServerConfiguration(Repository, currentSelectedPackage);
                    // For example, with package 42 selected under configured package 7, the user
                    // is asked and, on confirmation, the update runs on package 7. If package 42
                    // is itself the configured one, or no configured package is found, package 42
                    // is used without asking.
                    if (parent != null && currentSelectedPackage.Id != parent.Id)
                    {
                        _logger.Debug($"Configure selected package not possible. Parent package with configuration found: ID:{parent.Id}, Name:{parent.Name}");
                        var message =
                            $"Configure selected package not possible.\r\n\r\nParent package with configuration found:\r\n{parent.Name} (Package ID: {parent.Id})\r\n\r\nContinue from there?";
                        if (await _dialogService.MessageBox.ShowQuestionAsync(message, Resources.MenuTitle) == CustomMessageWindowResult.CancelButton)
                        {
                            _logger.Debug("User abort.");
                            _appHelperService.SetForgroundWindowToEa();
                            return;
                        }

                        currentSelectedPackage = parent;
                    }

                    // The element that represents the chosen package; a null result ends the
                    // method without any message.
                    var currentSelectedElement = Repository.GetElementFor(currentSelectedPackage.Element, false);

                    if (currentSelectedElement == null)
                    {
                        return;
                    }

                    if (currentSelectedElement.Locked)
                    {
                        var message = "Package appears to be locked:\r\n" + currentSelectedPackage.Name +
                                      "\r\nConfigure this package or one of it's subpackages is not possible.\r\nThe package has to be unlocked before adding / editing the configuration.";
                        await _dialogService.MessageBox.ShowWarningAsync(message, "EaAddin Warning", "Ok");
                        return;
                    }

                    _logger.Debug("Update Mapping for package");
                    await Connector.UpdateMappingForPackageAsync(currentSelectedPackage, currentSelectedElement).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "ConfigureMappingForPackage() - error");
                await ErrorHandler.HandleErrorAsync(e);
            }
        }

        private void ValidateMappingForPackageOnClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(ValidateMappingForPackage(), null, t => _logger.Error(t.Exception, "ValidateMappingForPackageOnClick() - error"));
        }

        /// <summary>
        /// Same flow as UpdateMappingForPackage, but without the lock check, and with a progress
        /// bar shown for the whole run. Errors are shown in a message box titled with the
        /// authentication caption instead of going through ErrorHandler.
        /// </summary>
        private async Task ValidateMappingForPackage()
        {
            try
            {
                if (await _pathProviderService.ConnectionStringIsValidAsync(false, false) &&
                    await CheckParameters())
                {
                    // when showing the update progress in EA the EA window is disabled and does not appear in foreground afteron if hidden
                    using var progressBar = _appHelperService.ShowProgressBar();

                    var currentSelectedPackage = Repository.GetTreeSelectedPackage();
                    var parent = EaHelper.FindPackageWithServerConfiguration(Repository, currentSelectedPackage);
                    if (parent != null && currentSelectedPackage.Id != parent.Id)
                    {
                        // hide progressbar otherwise user cannot click any button is behind it
                        progressBar.Hide();

                        _logger.Debug($"Validate mapping for selected package not possible. Parent package with configuration found: ID:{parent.Id}, Name:{parent.Name}");
                        var message =
                            $"Validate mapping for selected package not possible.\r\n\r\nParent package with configuration found:\r\n{parent.Name} (Package ID: {parent.Id})\r\n\r\nContinue from there?";
                        if (await _dialogService.MessageBox.ShowQuestionAsync(message, Resources.MenuTitle) == CustomMessageWindowResult.CancelButton)
                        {
                            _logger.Debug("User abort.");
                            _appHelperService.SetForgroundWindowToEa();
                            return;
                        }

                        currentSelectedPackage = parent;
                    }

                    var currentSelectedElement = Repository.GetElementFor(currentSelectedPackage.Element, false);

                    if (currentSelectedElement == null)
                    {
                        return;
                    }

                    _logger.Debug("Validate Mapping for package");

                    await Connector.ValidatePackageMappingAsync(currentSelectedPackage, currentSelectedElement).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "ValidateMappingForPackageAsync() - error");
                await _dialogService.MessageBox.ShowErrorAsync(e.Message, string.Format(Resources.AuthenticationTitle, _settingsService.ProductDisplayName));
            }
        }

        /// <summary>
        /// The package comes from the tree selection at click time and may be null; Import handles
        /// that case.
        /// </summary>
        private void ImportFromServerMenuItemOnClick(object sender, EventArgs e)
        {
            _ = TaskMonitor.Create(Import(Repository.GetTreeSelectedPackage(AnswerOptions.Default)), null, t => _logger.Error(t.Exception, "ImportFromServerOnClick() - error happened"));
        }

        /// <summary>
        /// Plain export: attachDiagrams is false, in contrast to AttachDiagramsToServerClick.
        /// </summary>
        private void ExportToServerMenuItemOnClick(object sender, EventArgs e)
        {
            _ = TaskMonitor.Create(ExportAsync(Repository.GetTreeSelectedPackage(AnswerOptions.Default), false), null, t => _logger.Error(t.Exception, "ExportToServerOnClick() - error happened"));
        }

        /// <summary>
        /// Checks the connection string, redirects to a configured parent package if the user
        /// agrees, then asks the user to save changed diagrams before exporting. The redirect step
        /// sits outside the try block, so failures there reach only the TaskMonitor logger.
        /// Failures during the save or the export go to ErrorHandler.
        /// </summary>
        private async Task ExportAsync(Package selected, bool attachDiagrams)
        {
            if (!await _pathProviderService.ConnectionStringIsValidAsync(false, false))
            {
                return;
            }

            var parent = EaHelper.FindPackageWithServerConfiguration(Repository, selected);
            if (parent != null && selected.Id != parent.Id)
            {
                _logger.Debug($"Export of selected package not possible. Parent package with configuration found: ID:{parent.Id}, Name:{parent.Name}");
                var message = $"Export of selected package not possible.\r\n\r\nParent package with configuration found:\r\n{parent.Name} (Package ID: {parent.Id})\r\n\r\nContinue from there?";
                if (await _dialogService.MessageBox.ShowQuestionAsync(message, Resources.MenuTitle) == CustomMessageWindowResult.CancelButton)
                {
                    _logger.Debug("User abort.");
                    _appHelperService.SetForgroundWindowToEa();
                    return;
                }
                selected = parent;
            }

            try
            {
                var saveChanges = await _dialogService.SavedAllChangedDiagramsAsync();
                if (!saveChanges)
                {
                    return;
                }

                await Connector.ExportToServerAsync(attachDiagrams, selected).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ExportAsync");
                await ErrorHandler.HandleErrorAsync(ex);
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        /// <summary>
        /// Same redirect-then-save sequence as ExportAsync, with a null check for the selected
        /// package after the connection check. Errors in the import are only logged; no error
        /// dialog is shown.
        /// </summary>
        private async Task Import(Package selected)
        {
            if (!await _pathProviderService.ConnectionStringIsValidAsync(false, false))
            {
                return;
            }

            if (selected == null)
            {
                _logger.Warn("Import() is aborted because no package is selected.");
                return;
            }

            var parent = EaHelper.FindPackageWithServerConfiguration(Repository, selected);
            if (parent != null && selected.Id != parent.Id)
            {
                _logger.Debug($"Import to selected package not possible. Parent package with configuration found: ID:{parent.Id}, Name:{parent.Name}");
                var message = $"Import to selected package not possible.\r\n\r\nParent package with configuration found:\r\n{parent.Name} (Package ID: {parent.Id})\r\n\r\nContinue from there?";
                if (await _dialogService.MessageBox.ShowQuestionAsync(message, Resources.MenuTitle) == CustomMessageWindowResult.CancelButton)
                {
                    _logger.Debug("User abort.");
                    _appHelperService.SetForgroundWindowToEa();
                    return;
                }
                selected = parent;
            }

            try
            {
                if (!await _dialogService.SavedAllChangedDiagramsAsync())
                {
                    return;
                }

                await Connector.ImportFromServerAsync(selected).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        private void SettingsOnClick(object sender, EventArgs e)
        {
            _ = TaskMonitor.Create(ManageServerSettingsAsync(), null, t => _logger.Error(t.Exception, "SettingsOnClick() - error happened"));
        }

        /// <summary>
        /// Reloads user settings after the connector's settings dialog, so later reads of
        /// _settingsService.Settings see what the user changed.
        /// </summary>
        private async Task ManageServerSettingsAsync()
        {
            try
            {
                if (!await _pathProviderService.ConnectionStringIsValidAsync(false, false))
                {
                    return;
                }

                await Connector.ManageServerSettingsAsync();
                await _settingsService.LoadUserSettingsAsync();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ManageServerSettings");
                await ErrorHandler.HandleErrorAsync(ex);
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        /// <summary>
        /// Shows an error box and returns false when the settings fail validation; callers then
        /// stop before touching the repository.
        /// </summary>
        private async Task<bool> CheckParameters()
        {
            if (_settingsService.SettingsAreValid())
            {
                return true;
            }

            var message = "Server configuration settings are not valid.\n\rPlease check the server connection settings.";
            await _dialogService.MessageBox.ShowErrorAsync(message, "EaAddin Error");
            return false;
        }

        private void MainLicenseOnClick(object sender, EventArgs e)
        {
            _ = TaskMonitor.Create(ShowLicenseDialogAsync(), null, t => _logger.Error(t.Exception, "MainLicenseOnClick() - error happened"));
        }

        /// <summary>
        /// The license dialog is shown synchronously inside the task. Errors are shown in a message
        /// box, and EA is refocused afterwards.
        /// </summary>
        private async Task ShowLicenseDialogAsync()
        {
            try
            {
                _addinLicensing.ShowDialog();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "MainLicenseOnClick");
                await _dialogService.MessageBox.ShowErrorAsync(ex.Message, "EaAddin Error");
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        /// <summary>
        /// Runs synchronously on the click. The About box is modal and topmost, with a product name
        /// built from the display name, and EA is refocused once it closes.
        /// </summary>
        private void OnAboutMenuClick(object sender, EventArgs e)
        {
            try
            {
                var aboutBox = new AboutBox(GetExecutingAddinAssembly())
                {
                    ShowInTaskbar = true,
                    ProductData = { ShowMelteBexButtonIcon = true }
                };
                aboutBox.ProductData.ProductName = $"AlraNex.Connect for {_settingsService.ProductDisplayName}";

                aboutBox.TopMost = true;
                aboutBox.ShowDialog();
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        /// <summary>
        /// The help URL is built by formatting a resource string with the connector id. It is
        /// opened through the shell on the UI thread.
        /// </summary>
        private void OpenMainPageMenuItemOnClick(object sender, MenuClickEventArgs e)
        {
            _appHelperService.InvokeOnUIThread(() =>
            {
                var ps = new ProcessStartInfo(string.Format(Resources.HelpPage_MainPage_Url, _settingsService.ConnectorId)) { UseShellExecute = true };
                Process.Start(ps);
            }, false);
        }

        /// <summary>
        /// Returns early when nothing is selected. The selection is turned into an IEABaseObj, and
        /// a null result is handled inside OpeningElementInBrowserAsync.
        /// </summary>
        private void OpenElementInBrowserClick(object sender, EventArgs e)
        {
            var selectedObject = Repository.GetTreeSelectedObject(AnswerOptions.WithCollection(true));
            if (selectedObject == null)
            {
                return;
            }

            var item = EaHelper.GetEAItem(selectedObject);
            _ = TaskMonitor.Create(OpeningElementInBrowserAsync(item), null, t => _logger.Error(t.Exception, "OpenElementInBrowserClick() - error happened"));
        }

        /// <summary>
        /// Requests for an object that is already being opened are dropped. With a valid license,
        /// the configured package is found from the tree selection, the connector builds the
        /// object's URL, and the URL is launched through the shell. For example, two events for
        /// object 15 arriving together: the first adds 15 and opens the browser, the second finds
        /// 15 in the set and returns.
        /// </summary>
        private async Task OpeningElementInBrowserAsync(IEABaseObj selectedEAObject)
        {
            if (selectedEAObject == null)
            {
                _logger.Warn($"{nameof(OpeningElementInBrowserAsync)}() - selectedEAObject is null, exit.");
                return;
            }

            _logger.Info($"{nameof(OpeningElementInBrowserAsync)}({selectedEAObject.Id}) - entering...");

            // In EA 17.1 the process messages during delete handling and causes
            // two events which come in through LinkClient to invoked OpeningElementInBrowserAsync
            // to be handled quasi simultaneously. The lock ensures that they are executed in order.
            using (await _serializeOpenElementInBrowser.LockAsync())
            {
                if (_runningOpenExternalApplications.Contains(selectedEAObject.Id))
                {
                    return;
                }

                _runningOpenExternalApplications.Add(selectedEAObject.Id);
            }

            try
            {
                if (_addinLicensing.IsLicenseValid)
                {
                    var package = EaHelper.FindPackageWithServerConfiguration(Repository, Repository.GetTreeSelectedPackage(AnswerOptions.Default));
                    var url = await Connector.GetBrowserUrlFromElementAsync(package, selectedEAObject);
                    if (!string.IsNullOrEmpty(url))
                    {
                        _logger.Info($"{nameof(OpeningElementInBrowserAsync)}({selectedEAObject.Id}) - open url: '{url}'");
                        _ = await Task.Run<Process>(() =>
                        {

                            var ps = new ProcessStartInfo(url) { UseShellExecute = true };
                            return Process.Start(ps);

                        });
                        // Keeps the id in the running set one more second after the launch, so a
                        // duplicate request arriving right behind the first is still dropped.
                        await Task.Delay(TimeSpan.FromSeconds(1));
                    }
                }
            }
            finally
            {
                // Removal happens in finally, so a failure in the URL lookup or the launch does
                // not leave the id blocked for later requests.
                _runningOpenExternalApplications.Remove(selectedEAObject.Id);
                _logger.Info($"{nameof(OpeningElementInBrowserAsync)}({selectedEAObject.Id}) - exit.");
            }
        }

        private void EnableExtendedLoggingOnClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(EnableExtendedLoggingAsync(), null, t => _logger.Error(t.Exception, "EnableExtendedLoggingOnClick() - error happened"));
        }

        /// <summary>
        /// Extended logging is enabled only when the user confirms the warning with the OK button;
        /// cancel leaves logging unchanged.
        /// </summary>
        private async Task EnableExtendedLoggingAsync()
        {
            try
            {
                var result = await _dialogService.MessageBox.ShowWarningAsync(string.Format(Resources.MessageExtendedLogging, _settingsService.ProductDisplayName),
                    Resources.MessageTitleExtendedLogging, Resources.ButtonTextConfirm, Resources.ButtonTextCancel);
                if (result == CustomMessageWindowResult.OkButton)
                {
                    await Logging.InitExtendedLoggingAsync(_dialogService.MessageBox);
                }
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        private void ExportLogFilesOnClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(ExportLogFilesAsync(), null, t => _logger.Error(t.Exception, "ExportLogFilesOnClick() - error happened"));
        }

        /// <summary>
        /// The exporter is resolved from the container on each call and reports through the
        /// add-in's message box service.
        /// </summary>
        private async Task ExportLogFilesAsync()
        {
            try
            {
                await _serviceProvider.GetRequiredService<ILogFileExporter>().ExportLogFilesAsync(_dialogService.MessageBox);
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }

        /// <summary>
        /// Runs on every LicenseUpdated event and logs the feature set read from the settings
        /// service.
        /// </summary>
        private void SetLicensedFeatures()
        {
            Logging.LogFeatures(_settingsService);
        }

        /// <summary>
        /// Passes the current _updateResponse. This item is only added when that response exists
        /// and reports an available update.
        /// </summary>
        private void UpdateAvailableMenuItemOnClick(object sender, MenuClickEventArgs e)
        {
            _ = TaskMonitor.Create(ShowUpdateWindowAsync(_updateResponse), null, t => _logger.Error(t.Exception, "UpdateOnClick() - error happened"));
        }

        /// <summary>
        /// Shows the update window, then refocuses EA even if the window fails.
        /// </summary>
        private async Task ShowUpdateWindowAsync(UpdateResponse updateResponse)
        {
            try
            {
                await _dialogService.ShowUpdateWindowAsync(updateResponse);
            }
            finally
            {
                _appHelperService.SetForgroundWindowToEa();
            }
        }
    }
}
