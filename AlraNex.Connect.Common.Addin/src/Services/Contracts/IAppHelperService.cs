using AlraNex.Connect.Common.Addin.GUI;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls.Views;
using AlraNex.Connect.Common.Controls.ViewModels;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Defines behavior for displaying informational or error messages to the user.
/// </summary>
public interface IAppHelperService : IInvokeUIThreadService
{
    /// <summary>
    /// Sets the EA repository is the only way to communicate about ProjectURI to our plugin.
    /// Could be replaced with native API callback in future.
    /// </summary>
    /// <param name="repo">The repo.</param>
    void SetEaRepository(IExtendedRepository repo);

    /// <summary>
    /// Determines whether EA Repository is set.
    /// </summary>
    bool IsEaRepositorySet();

    /// <summary>
    /// Gets the ea repository.
    /// </summary>
    /// <value>The ea repository.</value>
    IExtendedRepository EaRepository { get; }

    /// <summary>
    /// Gets a value indicating whether extract in the install folder or run from temp folder.
    /// </summary>
    /// <value>The running output win64 folder.</value>
    bool ExtractSingleExeMode { get; }

    /// <summary>
    /// Gets the ea connection string.
    /// </summary>
    /// <value>
    /// The ea connection string.
    /// </value>
    string EaConnectionString { get; }

    /// <summary>
    /// Sets the connector identifier, product display name, and application folder Id information.
    /// </summary>
    /// <param name="connectorId">The connector identifier.</param>
    /// <param name="productDisplayName">Display name of the product.</param>
    /// <param name="applicationFolderId">The application folder Id.</param>
    void SetConnectorNames(string connectorId, string productDisplayName, string applicationFolderId);

    /// <summary>
    /// Set EA window(WM_NULL(Raise)) to the foreground.
    /// </summary>
    void SetForgroundWindowToEa();

    /// <summary>
    /// Shows the progress window.
    /// </summary>
    /// <param name="progressBarViewModel">The progress bar view model.</param>
    /// <param name="startupLocation">The startup location.</param>
    /// <param name="owner">The owner window.</param>
    /// <returns>The progress bar window.</returns>
    ProgressBarWindow ShowProgressWindow(ProgressBarViewModel progressBarViewModel, WindowStartupLocation startupLocation = WindowStartupLocation.CenterOwner, System.Windows.Window owner = null);

    /// <summary>
    /// Closes the progress window.
    /// </summary>
    /// <param name="progressBar">The progress bar.</param>
    void CloseProgressWindow(ProgressBarWindow progressBar);

    /// <summary>
    /// Shows the extended progress window.
    /// </summary>
    /// <param name="progressBarViewModel">The progress bar view model.</param>
    /// <param name="startupLocation">The startup location.</param>
    /// <param name="owner">The owner window.</param>
    /// <returns>The extended progress bar window.</returns>
    ExtendedProgressBarWindow ShowExtendedProgressWindow(IExtendedProgressViewModel progressBarViewModel, WindowStartupLocation startupLocation = WindowStartupLocation.CenterOwner, System.Windows.Window owner = null);

    /// <summary>
    /// Closes the extended progress window.
    /// </summary>
    /// <param name="progressBar">The extended progress bar.</param>
    void CloseExtendedProgressWindow(ExtendedProgressBarWindow progressBar);

    /// <summary>
    /// Opens the specified window type from a viewModel which relays on IDialogViewModelBase and wait until it finished with true/false.
    /// </summary>
    /// <typeparam name="TWindow">The type of the window.</typeparam>
    /// <typeparam name="TResult">The type of the result.</typeparam>
    /// <param name="viewModel">The view model.</param>
    /// <param name="scope">The scope.</param>
    /// <param name="startupLocation">The startup location.</param>
    /// <param name="owner">The owner window.</param>
    /// <returns>True if the OK button was pressed. False otherwise.</returns>
    Task<(bool success, TResult result)> ShowWindowAndWaitAsync<TWindow, TResult>(IDialogViewModelBase<TResult> viewModel, DialogScope scope, WindowStartupLocation startupLocation = WindowStartupLocation.CenterOwner, System.Windows.Window owner = null)
        where TWindow : System.Windows.Window, new();

    /// <summary>
    /// Sets the EA Window to disabled.
    /// </summary>
    void DisableEAWindow();

    /// <summary>
    /// Shows a busy indicator.
    /// </summary>
    /// <param name="busyViewModel">The busy view model.</param>
    /// <returns>An IDisposable instance handling the closing.</returns>
    IWaitCursorScope ShowWaitCursor(IBusyViewModel busyViewModel);

    /// <summary>
    /// Shows a busy indicator.
    /// </summary>
    /// <returns>An IDisposable instance handling the closing.</returns>
    IWaitCursorScope ShowWaitCursor();

    /// <summary>
    /// Show the waiting cursor.
    /// </summary>
    /// <returns>An IDisposable instance handling the closing.</returns>
    IProgressBarScope ShowProgressBar();

    /// <summary>
    /// Show the progress bar with the specified text.
    /// </summary>
    /// <param name="text">The text to display.</param>
    /// <returns>An IDisposable instance handling the closing.</returns>
    IProgressBarScope ShowProgressBar(string text);

    /// <summary>
    /// Hides the progress bar.
    /// </summary>
    void HideProgressBar();

    /// <summary>
    /// Reloads the opened project/model in EA asynchronously.
    /// </summary>
    Task ReloadProjectAsync();

    /// <summary>
    /// Gets the ea pid.
    /// </summary>
    /// <value>
    /// The ea pid.
    /// </value>
    int EaProcessId { get; }

    /// <summary>
    /// Gets a value indicating whether [process is32bit].
    /// </summary>
    /// <value>
    /// <c>true</c> if [process is32bit]; otherwise, <c>false</c>.
    /// </value>
    bool EaProcessIs32bit { get; }

    /// <summary>
    /// Determines whether the EA UI thread is ready to accept window messages.
    /// Uses Spy++ as reference: Windows messages are processed when the thread
    /// is *not* inside a modal or non-modal dialog (DialogBox/DialogBoxIndirectParam frame).
    /// </summary>
    Task<bool> IsEaWindowReadyAsync();

    /// <summary>
    /// Gets the owner window. If the owner window is not defined, it returns the Ea window.
    /// </summary>
    /// <param name="dialogScope">The dialog scope determines who will own the referenced dialog scope window.</param>
    /// <returns>The window.</returns>
    Window GetOwnerWindow(DialogScope dialogScope);

    /// <summary>
    /// Checks if any diagram is unsaved.
    /// </summary>
    bool AnyUnsavedDiagram();
}
