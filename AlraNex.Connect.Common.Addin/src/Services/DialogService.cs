/*
 * Opens the add-in's WPF windows, file pickers, save prompts and progress bars, and keeps one
 * shared flag that says whether such a dialog is open. Custom windows go through
 * appHelperService.ShowWindowAndWaitAsync with a view model, a DialogScope that picks the owner
 * window, and centring on that owner. File pickers are built and shown inside appHelperService's
 * UI-thread invoke, owned by the scope's window. Most entry points set isDialogActive before
 * showing and reset it in a finally block, so the flag is cleared even when the window throws.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Windows;

using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Addin.GUI.Views;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Addin.Update;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Settings;

using Microsoft.Extensions.DependencyInjection;

using MelteBex.Components.EAAddinFramework.Contracts;
using Version = System.Version;

namespace AlraNex.Connect.Common.Addin.Services
{
    /// <summary>
    /// Generic over the user-settings type and the per-server setting type it holds, so the server
    /// configuration view model and the settings service share the same pair of types.
    /// </summary>
    public class DialogService<TUserSettings, TServerSetting> : IDialogService<TUserSettings, TServerSetting>
    where TUserSettings : UserSettings<TServerSetting>, new()
    where TServerSetting : class, IServerSetting, new()
    {
        private readonly IServiceProvider serviceProvider;
        private readonly IAppHelperService appHelperService;
        private readonly INameAndLinkService nameAndLinkService;
        private readonly ISettingsService<TUserSettings, TServerSetting> settingsService;
        private readonly IMessageBoxService messageBoxService;
        private readonly ConcurrentStack<Window> openWindows;
        
        /// <summary>
        /// Backing field for IsDialogActive: a single bool shared by every show method, not a
        /// counter. Each method that resets it writes false, except ShowMappingDialogAsync, which
        /// puts back the value it found.
        /// </summary>
        private bool isDialogActive;

        public DialogService(
            IServiceProvider serviceProvider, 
            IAppHelperService appHelperService, 
            ISettingsService<TUserSettings, TServerSetting> settingsService, 
            IMessageBoxService messageBoxService,
            INameAndLinkService nameAndLinkService
            )
        {
            this.serviceProvider = serviceProvider;
            this.appHelperService = appHelperService;
            this.settingsService = settingsService;
            this.messageBoxService = messageBoxService;
            openWindows = new ConcurrentStack<Window>();
            // Gives the message box service a reference back to this instance, linking the two
            // services in both directions.
            this.messageBoxService.SetDialogService(this);
            this.nameAndLinkService = nameAndLinkService;
        }

        // Can be used to prevent popups from other plugin services which may try to
        // show popups within invokes when another connector dialog is already open.
        public bool IsDialogActive => isDialogActive;

        /// <summary>
        /// Exposes the message box service passed to the constructor, so callers holding only the
        /// dialog service can show message boxes.
        /// </summary>
        public IMessageBoxService MessageBox => messageBoxService;

        public async Task<bool?> ShowMappingConfigurationAsync<TWindow>(IDialogViewModelBase<bool> configurationViewModel) 
            where TWindow : Window, new()
        {
            try
            {
                isDialogActive = true;
                // Only the second element of the returned pair is handed back; the first is
                // ignored.
                var (_, result) = await appHelperService.ShowWindowAndWaitAsync<TWindow, bool>(
                    configurationViewModel,
                    DialogScope.ConfigureImportExport,
                    WindowStartupLocation.CenterOwner);
                return result;
            }
            finally
            {
                isDialogActive = false;
            }
        }

        public async Task<bool?> ShowMappingDialogAsync<TWindow>(IDialogViewModelBase<bool> mappingDetailViewModel) 
        where TWindow : Window, new()
        {
            // Remembers the flag because this dialog can open while another one has already set
            // it. Restoring the old value in the finally block keeps the outer dialog marked
            // active after this one closes.
            var wasDialogActive = isDialogActive;
            try
            {
                isDialogActive = true;
                
                var (_, result) = await appHelperService.ShowWindowAndWaitAsync<TWindow, bool>(
                    mappingDetailViewModel,
                    DialogScope.ConfigureImportExport,
                    WindowStartupLocation.CenterOwner);

                return result;
            }
            finally
            {
                isDialogActive = wasDialogActive;
            }
        }

        public async Task<bool?> ShowStatisticsToUserAsync<TWindow>(IDialogViewModelBase<bool> viewModel) 
        where TWindow : Window, new()
        {
            try
            {
                isDialogActive = true;
                var (success, result) = await appHelperService.ShowWindowAndWaitAsync<TWindow, bool>(
                    viewModel,
                    DialogScope.ShowStatistics,
                    WindowStartupLocation.CenterOwner);

                return result;
            }
            finally
            {
                isDialogActive = false;
            }
        }

        public async Task<bool> ShowServerConfigurationAsync<T>(string title) 
        where T : ServerConfigurationViewModel<TUserSettings, TServerSetting>
        {
            try
            {
                isDialogActive = true;
                // The view model comes from the service provider, so T must be registered there.
                // GetRequiredService throws if it is not, and the finally block still clears the
                // flag.
                var viewModel = serviceProvider.GetRequiredService<T>();
                viewModel.Title = title;
                // The window's own result is ignored; the return value is derived from the
                // settings state after the window closes.
                await appHelperService.ShowWindowAndWaitAsync<ServerConfigurationWindow, bool>(viewModel, DialogScope.ServerConfiguration,
                    WindowStartupLocation.CenterOwner);
                // True only if the settings are valid and the active server version is supported,
                // and a missing ActiveServerInfo counts as supported. For example, valid settings
                // with ActiveServerInfo null give true, while invalid settings give false whatever
                // the server.
                return settingsService.SettingsAreValid() && (settingsService.ActiveServerInfo?.IsSupportedVersion ?? true);
            }
            finally
            {
                isDialogActive = false;
            }
        }

        public async Task ShowUpdateWindowAsync(UpdateResponse updateInfo)
        {
            try
            {
                isDialogActive = true;
                // Copies the update response into a fresh view model, and the response's Url
                // becomes DownloadUrl.
                var updateViewModel = new UpdateViewModel
                {
                    InstalledVersion = updateInfo.InstalledVersion,
                    AvailableVersion = updateInfo.AvailableVersion,
                    ReleaseNotesUrl = updateInfo.ReleaseNotesUrl,
                    DownloadUrl = updateInfo.Url
                };

                await appHelperService.ShowWindowAndWaitAsync<UpdateWindow, bool>(updateViewModel, DialogScope.UpdateNotification, WindowStartupLocation.CenterOwner);
            }
            finally
            {
                isDialogActive = false;
            }
        }

        public async Task ShowWhatsNewWindowAsync(Version installedVersion)
        {
            try
            {
                // This view model is built from the settings and name/link services plus the
                // installed version, rather than filled from a response object.
                var whatsNewViewModel = new WhatsNewViewModel(settingsService, nameAndLinkService, installedVersion);

                await appHelperService.ShowWindowAndWaitAsync<WhatsNewWindow, bool>(whatsNewViewModel, DialogScope.WhatsNewNotification, WindowStartupLocation.CenterOwner);
            }
            finally
            {
                isDialogActive = false;
            }
        }

        public (bool success, string selectedFile) ShowOpenFileDialog(DialogScope scope, string initialDirectory, string filter)
        {
            // Delegates with a null initial file name.
            return ShowOpenFileDialog(scope, initialDirectory, filter, null);
        }

        public (bool success, string selectedFile) ShowOpenFileDialog(DialogScope scope, string initialDirectory, string filter, string fileName)
        {
            // The flag is set on the calling thread before marshalling and cleared inside the
            // UI-thread delegate once the dialog closes or throws.
            isDialogActive = true;
            return appHelperService.InvokeOnUIThread(() =>
            {
                try
                {
                    // Created inside the invoke, so the dialog is built and shown on the UI
                    // thread. Only one file can be picked, and RestoreDirectory puts the current
                    // directory back after the dialog closes.
                    var fileDialog = new Microsoft.Win32.OpenFileDialog
                    {
                        Filter = filter,
                        RestoreDirectory = true,
                        Multiselect = false,
                        InitialDirectory = initialDirectory,
                        FileName = fileName
                    };

                    var dialogResult = fileDialog.ShowDialog(appHelperService.GetOwnerWindow(scope));
                    // ShowDialog returns bool?, and both null and false count as failure. FileName
                    // is returned whatever the outcome, so callers must check the first element
                    // before using the path.
                    return (dialogResult != null && dialogResult.Value, fileDialog.FileName);
                }
                finally
                {
                    isDialogActive = false;
                }
            });
        }

        public async Task<(bool, string)> ShowOpenFileDialogAsync(DialogScope scope, string initialDirectory, string filter)
        {
            return await ShowOpenFileDialogAsync(scope, initialDirectory, filter, null);
        }

        /// <summary>
        /// Same steps as the synchronous picker, but the UI-thread work is awaited through
        /// InvokeOnUIThreadAsync.
        /// </summary>
        public async Task<(bool, string)> ShowOpenFileDialogAsync(DialogScope scope, string initialDirectory, string filter, string fileName)
        {
            isDialogActive = true;
            var result = await appHelperService.InvokeOnUIThreadAsync(() =>
            {
                try
                {
                    var fileDialog = new Microsoft.Win32.OpenFileDialog
                    {
                        Filter = filter,
                        RestoreDirectory = true,
                        Multiselect = false,
                        InitialDirectory = initialDirectory,
                        FileName = fileName
                    };

                    var dialogResult = fileDialog.ShowDialog(appHelperService.GetOwnerWindow(scope));
                    // Same rule as the synchronous picker: success is true only when ShowDialog
                    // returns true.
                    return (dialogResult != null && dialogResult.Value, fileDialog.FileName);
                }
                finally
                {
                    isDialogActive = false;
                }
            });

            return result;
        }

        public async Task<(bool success, string selectedFile)> ShowSaveFileDialogAsync(DialogScope scope, string initialDirectory, string filter)
        {
            return await ShowSaveFileDialogAsync(scope, initialDirectory, filter, null);
        }

        public async Task<(bool success, string selectedFile)> ShowSaveFileDialogAsync(DialogScope scope, string initialDirectory, string filter, string fileName)
        {
            isDialogActive = true;
            var result = await appHelperService.InvokeOnUIThreadAsync(() =>
            {
                try
                {
                    // SaveFileDialog has no Multiselect option, so the remaining settings match
                    // the open dialogs.
                    var fileDialog = new Microsoft.Win32.SaveFileDialog
                    {
                        Filter = filter,
                        RestoreDirectory = true,
                        InitialDirectory = initialDirectory,
                        FileName = fileName
                    };

                    var dialogResult = fileDialog.ShowDialog(appHelperService.GetOwnerWindow(scope));
                    // As with the open dialogs, a null or false result gives success false, and
                    // the file name is still returned.
                    return (dialogResult != null && dialogResult.Value, fileDialog.FileName);
                }
                finally
                {
                    isDialogActive = false;
                }
            });

            return result;
        }

        public async Task<(bool, string)> ShowUpdateMappingDialogAsync<TExternalId>(string mappingString, TExternalId externalId, bool isExport)
        {
            // Resolved and filled by SetContent before the window opens and outside the try, so an
            // exception here leaves the flag untouched.
            var updateMappingViewModel = serviceProvider.GetRequiredService<IUpdateMappingViewModel<TExternalId>>();
            updateMappingViewModel.SetContent(mappingString, externalId, isExport);
            try
            {
                await appHelperService.ShowWindowAndWaitAsync<UpdateMappingWindow, bool>(
                    updateMappingViewModel, 
                    DialogScope.UpdateMapping, 
                    WindowStartupLocation.CenterOwner);
            }
            finally
            {
                isDialogActive = false;
            }

            // Both values are read from the view model's state after the window has closed.
            return (updateMappingViewModel.MappingUpdated, updateMappingViewModel.XmlContent);
        }

        /// <summary>
        /// Shows a dialog to ask user if he wants to save all unsaved diagrams. This is useful if he changed mappings (sets in model)
        /// </summary>
        /// <returns>True if user agreed to save or there is no unsaved diagram</returns>
        public async Task<bool> SavedAllChangedDiagramsAsync()
        {
            if (appHelperService.EaRepository.AnyUnsavedDiagram())
            {
                // The prompt title is the AddinName resource formatted with the product display
                // name.
                var result = await messageBoxService.ShowQuestionAsync(
                    Resources.MsgSaveAllDiagrams,
                    string.Format(Resources.AddinName, settingsService.ProductDisplayName));

                if (result == CustomMessageWindowResult.Yes)
                {
                    // Saving runs on a thread-pool thread and is awaited before true is returned.
                    await SaveAllDiagramsInEaModelAsync();
                    return true;
                }

                // Any answer other than Yes brings EA back to the foreground and reports false
                // without saving.
                appHelperService.SetForgroundWindowToEa();
                return false;
            }

            return true;
        }

        private Task SaveAllDiagramsInEaModelAsync()
        {
            // Task.Run moves the repository call off the calling thread, and any exception
            // surfaces when the task is awaited.
            return Task.Run(SaveAllDiagramsInEa);
        }

        private void SaveAllDiagramsInEa()
        {
            appHelperService.EaRepository.SaveAllDiagrams();
        }

        public IExtendedProgressBarScope ShowExtendedProgressBar(string initialStatusText)
        {
            // The scope receives appHelperService and this service, and ShowProgressBar is called
            // before the scope is returned to the caller.
            var progressBarScope = new ExtendedProgressBarScope(initialStatusText, appHelperService, this);
            progressBarScope.ShowProgressBar();
            return progressBarScope;
        }
    }
}
