/*
 * Dialog model for the notice shown after an update. It builds the title and message around an
 * optional help-page link taken from the settings and name-and-link services. Its close command
 * saves the don't-show-again choice when ticked, then closes with true. Texts and the link are
 * fixed at construction, and the message setters raise no change notification.
 */
using System;
using AlraNex.Connect.Common.Controls.ViewModels;
using System.Text.Json;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using Nito.AsyncEx;
using System.Drawing;
using AlraNex.Connect.Common.Addin.Services.Contracts;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
    public class WhatsNewViewModel : DialogViewModelBase<bool>
    {
        private readonly ISettingsService _settingsService;
        private readonly string _title;
        private string _beforeLinkMessage;
        private string _afterLinkMessage;
        private readonly System.Uri _linkToHelpPageUri;
        private string _linkToHelpPageText;
        private readonly bool _showLinkToHelpPage;
        /// <summary>
        /// Uses the system's standard information icon.
        /// </summary>
        private readonly System.Drawing.Icon _icon = System.Drawing.SystemIcons.Information;
        private bool _dontShowAgain;
        private readonly string _dontShowAgainButtonText = "Don't Show Again";
        private readonly string _okButtonText = "Ok";
        private readonly DelegateCommand _closeWindowCommand;

        public WhatsNewViewModel(ISettingsService settingsService, INameAndLinkService nameAndLinkService, Version installedVersion)
        {
            this._settingsService = settingsService;
            var productName = "AlraNex.Connect for " + settingsService.ProductDisplayName;
            this._title = "New Features in " + productName + " " + installedVersion.ToString(3);
            // The message is split around the link: BeforeLinkMessage ends where the link text
            // goes and AfterLinkMessage follows it.
            this.BeforeLinkMessage = "We've introduced new features and made some important changes to how " + productName +
                                     " works.\r\n\r\nTo continue using it effectively and take full advantage of the improvements, please visit our" ;
            this.AfterLinkMessage = "for a quick overview.";
            this.LinkToHelpPageText = "Help Page";
            // The link is shown only when the service returns non-blank text; that text is then
            // parsed as a Uri, which throws UriFormatException unless it is a valid absolute URI,
            // and the Uri stays null otherwise.
            this._showLinkToHelpPage = !String.IsNullOrWhiteSpace(nameAndLinkService.GetWhatsNewLink());
            this._linkToHelpPageUri = this._showLinkToHelpPage ? new Uri(nameAndLinkService.GetWhatsNewLink()) : null;
            // Bound by the dialog's button and run by CloseWindowCommand_Execute.
            this._closeWindowCommand = new DelegateCommand(CloseWindowCommand_Execute);
        }

        public string Title
        {
            get => this._title;
        }

        public Icon Icon
        {
            get => this._icon;
        }

        public string BeforeLinkMessage
        {
            get => this._beforeLinkMessage;
            set => this._beforeLinkMessage = value;
        }

        public string AfterLinkMessage
        {
            get => this._afterLinkMessage;
            set => this._afterLinkMessage = value;
        }

        public Uri LinkToHelpPageUri
        {
            get => this._linkToHelpPageUri;
        }

        public string LinkToHelpPageText
        {
            get => this._linkToHelpPageText;
            set => this._linkToHelpPageText = value;
        }

        public bool ShowLinkToHelpPage
        {
            get => this._showLinkToHelpPage;
        }

        public bool DontShowAgain
        {
            get => this._dontShowAgain;
            set => this._dontShowAgain = value;
        }

        public string DontShowAgainButtonText
        {
            get => this._dontShowAgainButtonText;
        }

        public string OkButtonText
        {
            get => this._okButtonText;
        }

        public DelegateCommand CloseWindowCommand => this._closeWindowCommand;

        private void CloseWindowCommand_Execute(object obj)
        {
            // The setting is written only when the box is ticked, so closing with it unticked
            // leaves any stored value unchanged.
            if (this.DontShowAgain)
            {
                this._settingsService.SetDontShowAgainInSettingFileAsync(this.DontShowAgain);
            }

            // The dialog result is true whether or not the choice was saved.
            this.OnCloseUi(true);
        }

        /// <summary>
        /// Like UpdateViewModel, replaces the base global requery with CanExecuteChanged on the
        /// close command, run after every value changed through SetProperty; the null check allows
        /// a call before the command is assigned.
        /// </summary>
        protected override void InvalidateCanExecuteCommands()
        {
            this.CloseWindowCommand?.RaiseCanExecuteChanged();
        }

        private bool _closeWindow;

        public bool CloseWindow
        {
            get { return this._closeWindow; }
            // Goes through SetProperty, so only a changed value raises the notification and the
            // command refresh.
            set { SetProperty(ref this._closeWindow, value); }
        }
    }
}
