using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Extensions.Logging;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Controls.Views;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;

namespace AlraNex.Connect.Common.Addin.Services
{
    /// <summary>
    /// Service for showing custom messages to the user.
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// Only the sync path reads this through IsMessageBoxActive; the flag is a plain bool, so
        /// two overlapping dialogs share it and whichever closes first clears it while the other is
        /// still open.
        /// </summary>
        private readonly ILogger<MessageBoxService> logger;
        private bool isMessageBoxActive;
        private readonly IAppHelperService appHelperService;
        /// <summary>
        /// Stays null until SetDialogService is called.
        /// </summary>
        private IDialogService? dialogService;

        private readonly INameAndLinkService nameAndLinkService;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxService"/> class.
        /// </summary>
        /// <param name="appHelperService"></param>
        /// <param name="nameAndLinkService"></param>
        /// <param name="logger"></param>
        public MessageBoxService(IAppHelperService appHelperService, INameAndLinkService nameAndLinkService, ILogger<MessageBoxService> logger)
        {
            this.nameAndLinkService = nameAndLinkService;
            this.appHelperService = appHelperService;
            this.logger = logger;
        }

        /// <summary>
        /// Sets the dialog service after construction (to break circular dependency).
        /// </summary>
        /// <param name="dialogService">Dialog service to use for showing message windows.</param>
        public void SetDialogService(IDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        /// <summary>
        /// Gets a value indicating whether a <see cref="MessageBoxService"/> is currently open.
        /// </summary>
        public bool IsMessageBoxActive
        {
            get { return this.isMessageBoxActive; }
        }

        /// <summary>
        /// Shows an modal information dialog to the user.
        /// </summary>
        /// <param name="message">Message that should be displayed.</param>
        /// <param name="icon">Type of icon that should be shown.</param>
        /// <param name="owner">Optional reference to the owner window (will block the owner)</param>
        /// <returns>The message result.</returns>
        public Task ShowMessageBoxAsync(string message, MessageIcon icon = MessageIcon.Information, Window? owner = null)
        {
            // Resources.AddinName is a format string whose placeholder is filled with the product
            // name, so the caption always names the product the add-in serves.
            return this.ShowBoxAsync(
                message,
                string.Format(Resources.AddinName, this.nameAndLinkService.ProductDisplayName),
                string.Empty,
                string.Empty,
                CustomMessageBoxResources.ButtonTextOk,
                string.Empty,
                string.Empty,
                icon,
                owner);
        }

        /// <summary>
        /// Shows an information dialogue window.
        /// </summary>
        /// <param name="text">Message text.</param>
        /// <param name="caption">Optional caption.</param>
        /// <param name="hyperlink">Optional hyperlink that should be displayed.</param>
        /// <param name="hyperlinkText">Optional caption for the hyperlink.</param>
        /// <returns>The CustomMessageWindowResult.</returns>
        public Task<CustomMessageWindowResult> ShowInfoAsync(string text, string caption = "EaAddin Info", string hyperlink = "", string hyperlinkText = "")
        {
            return this.ShowBoxAsync(
                text,
                caption,
                hyperlink,
                hyperlinkText,
                CustomMessageBoxResources.ButtonTextOk,
                string.Empty,
                string.Empty,
                icon: MessageIcon.Information);
        }

        /// <summary>
        /// Shows an error dialogue window.
        /// </summary>
        /// <param name="text">Message text.</param>
        /// <param name="caption">Optional caption.</param>
        /// <param name="hyperlink">Optional hyperlink that should be displayed.</param>
        /// <param name="hyperlinkText">Optional caption for the hyperlink.</param>
        /// <param name="owner">Optional reference to the owner window (will block the owner)</param>
        /// <returns>The CustomMessageWindowResult.</returns>
        public Task<CustomMessageWindowResult> ShowErrorAsync(string text, string caption = "EaAddin Error", string hyperlink = "", string hyperlinkText = "", Window? owner = null)
        {
            return this.ShowBoxAsync(
                text,
                caption,
                hyperlink,
                hyperlinkText,
                CustomMessageBoxResources.ButtonTextOk,
                string.Empty,
                string.Empty,
                icon: MessageIcon.Error,
                owner: owner);
        }

        /// <summary>
        /// Shows an warning dialogue window.
        /// </summary>
        /// <param name="text">Message text.</param>
        /// <param name="caption">Optional caption.</param>
        /// <param name="okButtonText">Text of OK button.</param>
        /// <param name="cancelButtonText">Text of cancel button.</param>
        /// <returns>The CustomMessageWindowResult.</returns>
        public Task<CustomMessageWindowResult> ShowWarningAsync(
            string text,
            string caption = "EaAddin Warning",
            string okButtonText = "Ok",
            string cancelButtonText = "")
        {
            // Callers pass button texts directly; an empty cancelButtonText is handed to the view
            // model like the other empty button texts.
            return this.ShowBoxAsync(
                text,
                caption,
                hyperlink: string.Empty,
                hyperlinkText: string.Empty,
                okButtonText,
                noButtonText: string.Empty,
                cancelButtonText,
                icon: MessageIcon.Warning);
        }

        /// <summary>
        /// Shows a (modal) question dialogue window. The question window starts on a top window level and can be clicked by the user.
        /// (WaitShowDialog then waits until the user closes the window)
        /// </summary>
        /// <param name="text">Message text.</param>
        /// <param name="caption">Optional caption.</param>
        /// <param name="hyperlink">Optional hyperlink that should be displayed.</param>
        /// <param name="hyperlinkText">Optional caption for the hyperlink.</param>
        /// <returns>Result of the question per user input Yes or No.</returns>
        public Task<CustomMessageWindowResult> ShowQuestionAsync(
            string text,
            string caption = "EaAddin Question",
            string hyperlink = "",
            string hyperlinkText = "")
        {
            return this.ShowBoxAsync(
                text,
                caption,
                hyperlink,
                hyperlinkText,
                CustomMessageBoxResources.ButtonTextYes,
                CustomMessageBoxResources.ButtonTextNo,
                string.Empty,
                icon: MessageIcon.Question);
        }

        /// <summary>
        /// Shows a (modal) question dialogue window. The question window starts on a top window level and can be clicked by the user.
        /// (WaitShowDialog then waits until the user closes the window)
        /// </summary>
        /// <param name="text">Message text.</param>
        /// <param name="caption">Optional caption.</param>
        /// <param name="hyperlink">Optional hyperlink that should be displayed.</param>
        /// <param name="hyperlinkText">Optional caption for the hyperlink.</param>
        /// <returns>Result of the question per user input Yes or No.</returns>
        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "We need to allow NullReferenceException and ArgumentException here.")]
        public CustomMessageWindowResult ShowQuestion(
            string text,
            string caption = "EaAddin Question",
            string hyperlink = "",
            string hyperlinkText = "")
        {
            return this.ShowBox(
                text,
                caption,
                hyperlink,
                hyperlinkText,
                CustomMessageBoxResources.ButtonTextYes,
                CustomMessageBoxResources.ButtonTextNo,
                string.Empty,
                icon: MessageIcon.Question);
        }

        /// <summary>
        /// Same as ShowQuestion but with a third Cancel button, so the caller must handle Yes, No
        /// and Cancel.
        /// </summary>
        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "We need to allow NullReferenceException and ArgumentException here.")]
        public CustomMessageWindowResult ShowCancelableQuestion(
            string text,
            string caption = "EaAddin Question",
            string hyperlink = "",
            string hyperlinkText = "")
        {
            return this.ShowBox(
                text,
                caption,
                hyperlink,
                hyperlinkText,
                CustomMessageBoxResources.ButtonTextYes,
                CustomMessageBoxResources.ButtonTextNo,
                CustomMessageBoxResources.ButtonTextCancel,
                icon: MessageIcon.Question);
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "We need to allow NullReferenceException and ArgumentException here.")]
        private CustomMessageWindowResult ShowBox(
            string message,
            string caption,
            string hyperlink,
            string hyperlinkText,
            string okButtonText,
            string noButtonText, 
            string cancelButtonText,
            MessageIcon icon)
        {
            // Entry and exit are logged around the UI-thread hop so a dialog that hangs shows as
            // an entry with no matching exit.
            this.logger.LogDebug("ShowBox({BoxCaption}) - entering...", caption);

            try
            { 
                // ShowDialog and the window must run on the UI thread; InvokeOnUIThread marshals
                // the call and returns its result to this thread, which blocks until the user
                // answers.
                return this.appHelperService.InvokeOnUIThread(() => this.ShowBoxInternal(message, caption, hyperlink, hyperlinkText, okButtonText, noButtonText, cancelButtonText, icon));
            }
            finally
            {
                this.logger.LogDebug("ShowBox({BoxCaption}) - exit.", caption);
            }
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "We need to allow NullReferenceException and ArgumentException here.")]
        private CustomMessageWindowResult ShowBoxInternal(
            string text,
            string caption,
            string hyperlink,
            string hyperlinkText,
            string okButtonText,
            string? noButtonText,
            string? cancelButtonText,
            MessageIcon icon)
        {
            // Set before anything can throw so the finally block always resets it, even if
            // building the window fails.
            this.isMessageBoxActive = true;
            try
            {
                this.logger.LogDebug("ShowBoxInternal({BoxCaption}) - entering...", caption);
                // Defaults to Cancel: if the window is closed without the view model raising
                // CloseUi (for example via the title bar), the caller gets Cancel.
                var messageResult = CustomMessageWindowResult.Cancel;
                var viewModel = new MessageBoxViewModel(text, caption, hyperlink, hyperlinkText, okButtonText, noButtonText, cancelButtonText, icon);
                var messageBoxWindow = new MessageWindow();
                EventHandler<CustomMessageWindowResult>? closeHandler = null;
                // The handler refers to itself so it can unsubscribe after the first result; a
                // later CloseUi on the same view model then cannot call Close on a window that is
                // already closed.
                closeHandler = (sender, result) =>
                {
                    messageResult = result;
                    messageBoxWindow.Close();
                    viewModel.CloseUi -= closeHandler;
                };
                viewModel.CloseUi += closeHandler;

                messageBoxWindow.DataContext = viewModel;
                // Topmost and ShowActivated keep the modal box in front and focused, since no
                // owner window is set on this path.
                messageBoxWindow.Topmost = true;
                messageBoxWindow.ShowActivated = true;

                // The progress bar is hidden first so it does not sit over or compete with the
                // modal dialog while the user decides.
                this.appHelperService.HideProgressBar();
                // Blocks until the window closes; messageResult has been set by closeHandler by
                // then, or is still Cancel.
                messageBoxWindow.ShowDialog();
                // Interpolated rather than a structured template, so the full message text ends up
                // in the rendered log line.
                this.logger.LogDebug($"ShowBoxInternal({caption}) - Message: {text} [{messageResult}] clicked");
                return messageResult;
            }
            finally
            {
                this.isMessageBoxActive = false;
                this.logger.LogDebug("ShowBoxInternal({BoxCaption}) - exit.", caption);
            }
        }

        private async Task<CustomMessageWindowResult> ShowBoxAsync(
            string text,
            string caption,
            string hyperlink,
            string hyperlinkText,
            string okButtonText,
            string? noButtonText,
            string? cancelButtonText,
            MessageIcon icon,
            Window? owner = null)
        {
            // Thin wrapper so every public async method shares one path with the same defaults.
            return await this.ShowBoxInternalAsync(text, caption, hyperlink, hyperlinkText, okButtonText, noButtonText, cancelButtonText, icon, owner);
        }

        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "We need to allow NullReferenceException and ArgumentException here.")]
        private async Task<CustomMessageWindowResult> ShowBoxInternalAsync(
            string text,
            string caption,
            string hyperlink,
            string hyperlinkText,
            string okButtonText,
            string? noButtonText,
            string? cancelButtonText,
            MessageIcon icon,
            Window? owner = null)
        {
            // Set before the await and cleared in finally, so it covers the whole time the dialog
            // is awaited, including when showing it fails.
            this.isMessageBoxActive = true;
            this.logger.LogDebug("ShowBoxInternalAsync({BoxCaption}) - entering...", caption);

            try
            {
                var viewModel = new MessageBoxViewModel(text, caption, hyperlink, hyperlinkText, okButtonText, noButtonText, cancelButtonText, icon);
                // Pass owner directly to dialog submission if available
                var submit = await this.appHelperService.ShowWindowAndWaitAsync<MessageWindow, CustomMessageWindowResult>(
                    viewModel,
                    DialogScope.UseLastScope,
                    WindowStartupLocation.CenterOwner,
                    owner);

                this.logger.LogDebug($"ShowBoxInternalAsync({caption}) - Message: {text} [{submit.Item2}] clicked");
                // Item2 holds the dialog result; Item1 of the returned tuple is not used here.
                return submit.Item2;
            }
            finally
            {
                this.isMessageBoxActive = false;
                this.logger.LogDebug("ShowBoxInternalAsync({BoxCaption}) - exit.", caption);
            }
        }
    }
}
