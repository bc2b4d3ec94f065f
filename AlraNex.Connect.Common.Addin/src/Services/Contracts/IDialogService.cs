using AlraNex.Connect.Common.Addin.GUI;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Addin.Update;
using AlraNex.Connect.Common.Connector.Contract;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Provides an unified dialog service that may be used by all connectors.
/// </summary>
public interface IDialogService
{
    /// <summary>
    /// Gets a value indicating whether dialog service contains a dialog.
    /// </summary>
    bool IsDialogActive { get; }

    /// <summary>
    /// Gets the message box for both: ViewModels and services.
    /// </summary>
    IMessageBoxService MessageBox { get; }

    /// <summary>
    /// Saves all changed diagrams.
    /// </summary>
    /// <returns><c>true</c> for successfullyDialogResul == true; otherwise <c>false</c>.</returns>
    Task<bool> SavedAllChangedDiagramsAsync();

    /// <summary>
    /// Shows the mapping configuration dialog to the user asynchronously.
    /// </summary>
    /// <typeparam name="TWindow">Defines the enclosing window for the viewModel</typeparam>
    /// <param name="configurationViewModel">The view model that provides the data.</param>
    /// <returns>
    /// <c>true</c> if the user clicked apply; <c>false</c> if the user canceled; otherwise, <c>null</c> (if not yet completed).
    /// </returns>
    Task<bool?> ShowMappingConfigurationAsync<TWindow>(IDialogViewModelBase<bool> configurationViewModel)
        where TWindow : Window, new();

    /// <summary>
    /// Displays the mapping configuration dialog to the user asynchronously.
    /// </summary>
    /// <typeparam name="TWindow">Defines the enclosing window for the viewModel</typeparam>
    /// <param name="attributeMappingViewModel">The view model that provides the data.</param>
    /// <returns>
    /// <c>true</c> if the user clicked save; <c>false</c> if the user canceled; otherwise, <c>null</c> (if not yet completed).
    /// </returns>
    /// <remarks>
    /// This method is used to edit the mapping configuration. It is used in the context of the mapping configuration for attributes.
    /// </remarks>
    Task<bool?> ShowMappingDialogAsync<TWindow>(IDialogViewModelBase<bool> attributeMappingViewModel)
        where TWindow : Window, new();

    /// <summary>
    /// Shows the statistics to user asynchronously.
    /// </summary>
    /// <typeparam name="TWindow">Defines the enclosing window for the viewModel</typeparam>
    /// <param name="configurationViewModel">The view model that provides the data..</param>
    /// <returns>
    /// <c>true</c> if the user clicked delete; <c>false</c> if the user canceled; otherwise, <c>null</c> (if not yet completed).
    /// </returns>
    Task<bool?> ShowStatisticsToUserAsync<TWindow>(IDialogViewModelBase<bool> configurationViewModel)
        where TWindow : Window, new();

    /// <summary>
    /// Shows an update notification window if a new version is available.
    /// </summary>
    /// <param name="updateInfo">The update response information.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task ShowUpdateWindowAsync(UpdateResponse updateInfo);

    /// <summary>
    /// Shows the 'What's New' window for the currently installed version.
    /// </summary>
    /// <param name="installedVersion">The currently installed version.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task ShowWhatsNewWindowAsync(Version installedVersion);

    /// <summary>
    /// Shows the extended progress window with author-defined button content.
    /// </summary>
    /// <param name="text">The caption content.</param>
    /// <returns>An <see cref="IExtendedProgressBarScope"/> instance handling the closing.</returns>
    IExtendedProgressBarScope ShowExtendedProgressBar(string text);

    /// <summary>
    /// Displays a standard Win32 open-file dialog.
    /// Allows multiple selection; the first selected file is returned.
    /// Returns a tuple indicating if the user confirmed (OK pressed) and the selected file path.
    /// </summary>
    /// <returns>A tuple containing::
    /// success: True if the user confirmed (OK pressed) the dialog.
    /// selectedFile: The path of the selected file, or an empty string if none was chosen.</returns>
    public (bool success, string selectedFile) ShowOpenFileDialog(DialogScope scope, string defaultPath, string filter);

    /// <summary>
    /// Displays a standard Win32 open-file dialog.
    /// Allows multiple selection; the first selected file is returned.
    /// Returns a tuple indicating if the user confirmed (OK pressed) and the selected file path.
    /// </summary>
    /// <returns>A tuple containing::
    /// success: True if the user confirmed (OK pressed) the dialog.
    /// selectedFile: The path of the selected file, or an empty string if none was chosen.</returns>
    public Task<(bool success, string selectedFile)> ShowOpenFileDialogAsync(DialogScope scope, string defaultPath, string filter);

    /// <summary>
    /// Displays a standard Win32 open-file dialog.
    /// Allows multiple selection; the first selected file is returned.
    /// Returns a tuple indicating if the user confirmed (OK pressed) and the selected file path.
    /// </summary>
    /// <returns>A tuple containing::
    /// success: True if the user confirmed (OK pressed) the dialog.
    /// selectedFile: The path of the selected file, or an empty string if none was chosen.</returns>
    public (bool success, string selectedFile) ShowOpenFileDialog(DialogScope scope, string initialDirectory, string filter, string fileName);

    /// <summary>
    /// Displays a standard Win32 open-file dialog.
    /// Allows multiple selection; the first selected file is returned.
    /// Returns a tuple indicating if the user confirmed (OK pressed) and the selected file path.
    /// </summary>
    /// <returns>A tuple containing::
    /// success: True if the user confirmed (OK pressed) the dialog.
    /// selectedFile: The path of the selected file, or an empty string if none was chosen.</returns>
    public Task<(bool success, string selectedFile)> ShowOpenFileDialogAsync(DialogScope scope, string initialDirectory, string filter, string fileName);

    /// <summary>
    /// Displays a standard Win32 save-file dialog.
    /// Returns a tuple indicating if the user confirmed (Save pressed) and the selected file path.
    /// </summary>
    /// <param name="fileName">The filename and extension offered as default..</param>
    /// <returns>A tuple containing: 
    /// success: True if the user confirmed (Save pressed) the dialog.
    /// selectedFile: The path selected for saving, or an empty string if cancelled.</returns>
    public Task<(bool success, string selectedFile)> ShowSaveFileDialogAsync(DialogScope scope, string initialDirectory, string filter, string fileName);

    /// <summary>
    /// Displays a standard Win32 save-file dialog.
    /// Returns a tuple indicating if the user confirmed (Save pressed) and the selected file path.
    /// </summary>
    /// <returns>A tuple containing: 
    /// success: True if the user confirmed (Save pressed) the dialog.
    /// selectedFile: The path selected for saving, or an empty string if cancelled.</returns>
    public Task<(bool success, string selectedFile)> ShowSaveFileDialogAsync(DialogScope scope, string initialDirectory, string filter);
}

/// <summary>
/// Provides an unified dialog service that may be used by all connectors.
/// </summary>
/// <typeparam name="TUserSettings">The type of the user settings.</typeparam>
/// <typeparam name="TServerSetting">The type of the server setting.</typeparam>
public interface IDialogService<TUserSettings, TServerSetting> : IDialogService
    where TUserSettings : UserSettings<TServerSetting>, new()
    where TServerSetting : class, AlraNex.Connect.Common.Settings.IServerSetting, new()
{
    /// <summary>
    /// Opens the ServerSetup dialog asynchronously.
    /// </summary>
    /// <typeparam name="T">The ViewModel type of the ConfigurationView.</typeparam>
    /// <param name="title">The title of the dialog.</param>
    /// <returns><c>true</c> for successfullyDialogResul == true; otherwise <c>false</c>.</returns>
    Task<bool> ShowServerConfigurationAsync<T>(string title)
        where T : ServerConfigurationViewModel<TUserSettings, TServerSetting>;

    /// <summary>
    /// Shows the update mapping dialog asynchronously. This basically a wrapper for the UpdateMappingViewModel.
    /// </summary>
    /// <param name="externalId">The id of the external model service to open for.</param>
    /// <param name="mappingString">The mapping string.</param>
    /// <param name="isExport">Indicates if the mapping is export/import specific.</param>
    /// <typeparam name="TExternalId">The type of the external id.</typeparam>
    Task<(bool result, string mappingString)> ShowUpdateMappingDialogAsync<TExternalId>(string mappingString, TExternalId externalId, bool isExport);
}
