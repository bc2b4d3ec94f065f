using AlraNex.Connect.Common.Controls;
using System.Threading.Tasks;
using System.Windows;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Defines behavior for displaying informational or error messages to the user.
/// </summary>
public interface IMessageBoxService
{
    /// <summary>
    /// Gets a value indicating whether message box is active.
    /// </summary>
    bool IsMessageBoxActive { get; }

    /// <summary>
    /// Shows a message to the user.
    /// </summary>
    /// <param name="message">The message to show.</param>
    /// <param name="icon">The icon.</param>
    /// <param name="owner">The owner.</param>
    /// <returns>A task that represents the asynchronous operation..</returns>
    Task ShowMessageBoxAsync(string message, MessageIcon icon = MessageIcon.Information, Window owner = null);

    /// <summary>
    /// Shows an error message as an error window.
    /// </summary>
    /// <param name="text">The error text.</param>
    /// <param name="caption">The caption.</param>
    /// <param name="hyperlink">An optional hyperlink to show in the dialog below the error message (e.g. for more information)</param>
    /// <param name="hyperlinkText">The optional text for a hyperlink.</param>
    /// <param name="owner">The owner window.</param>
    Task<CustomMessageWindowResult> ShowErrorAsync(string text, string caption = "EaAddin Error", string hyperlink = "", string hyperlinkText = "", Window owner = null);

    /// <summary>
    /// Shows an info message as a information window.
    /// </summary>
    /// <param name="text">The information text.</param>
    /// <param name="caption">The overwriting title of the window.</param>
    /// <param name="hyperlink">An optional hyperlink to show in the dialog before the information message below the info message (e.g. for more information).</param>
    /// <param name="hyperlinkText">The optional text for a hyperlink.</param>
    Task<CustomMessageWindowResult> ShowInfoAsync(string text, string caption = "EaAddin Info", string hyperlink = "", string hyperlinkText = "");

    /// <summary>
    /// Shows an cancelable question message as a question window.
    /// </summary>
    /// <param name="text">The question text.</param>
    /// <param name="caption">The overwriting title of the window.</param>
    /// <param name="hyperlink">An optional hyperlink to show in the dialog before the question message below the question message (e.g. for more information).</param>
    /// <param name="hyperlinkText">The optional text for a hyperlink.</param>
    /// <returns>Custom result depending on the clicked button.</returns>
    CustomMessageWindowResult ShowCancelableQuestion(string text, string caption = "EaAddin Question", string hyperlink = "", string hyperlinkText = "");

    /// <summary>
    /// Shows an question message as a question window.
    /// </summary>
    /// <param name="text">The question text.</param>
    /// <param name="caption">The overwriting title of the window.</param>
    /// <param name="hyperlink">An optional hyperlink to show in the dialog before the question message below the question message (e.g. for more information).</param>
    /// <param name="hyperlinkText">The optional text for a hyperlink.</param>
    /// <returns>Custom result depending on the clicked button.</returns>
    CustomMessageWindowResult ShowQuestion(string text, string caption = "EaAddin Question", string hyperlink = "", string hyperlinkText = "");

    /// <summary>
    /// Shows an question message as a question window.
    /// </summary>
    /// <param name="text">The question text.</param>
    /// <param name="caption">The overwriting title of the window.</param>
    /// <param name="hyperlink">An optional hyperlink to show in the dialog before the question message below the question message (e.g. for more information).</param>
    /// <param name="hyperlinkText">The optional text for a hyperlink.</param>
    /// <returns>Custom result depending on the clicked button.</returns>
    Task<CustomMessageWindowResult> ShowQuestionAsync(string text, string caption = "EaAddin Question", string hyperlink = "", string hyperlinkText = "");

    /// <summary>
    /// Shows an information message as a question window.
    /// </summary>
    /// <param name="text">The warning text.</param>
    /// <param name="caption">The overwriting title of the window.</param>
    /// <param name="cancelButtonText">The overwriting for the cancel button.</param>
    /// <param name="okButtonText">The overwriting for the ok button.</param>
    /// <returns>Custom result depending on the clicked button.</returns>
    Task<CustomMessageWindowResult> ShowWarningAsync(
        string text,
        string caption = "EaAddin Warning",
        string okButtonText = "Ok",
        string cancelButtonText = "");

    /// <summary>
    /// Sets the given dialog service info
    /// </summary>
    /// <param name="dialogService">the dialog service</param>
    /// <remarks>This one is deactivating the EA window for the scope of the dialog service.</remarks>
    void SetDialogService(IDialogService dialogService);
}
