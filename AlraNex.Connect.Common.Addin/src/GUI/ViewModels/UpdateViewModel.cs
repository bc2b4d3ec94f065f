/*
 * Dialog model offering an update: it holds the installed and available versions plus the
 * release-notes and download URLs, each raising change notifications, and its download command
 * opens the download URL and closes the dialog with result true.
 */
using System;
using System.Diagnostics;
using Nito.AsyncEx;
using AlraNex.Connect.Common.Controls.ViewModels;
using System.Text.Json;
using AlraNex.Connect.Common.Addin.Services;
using AlraNex.Connect.Common.Connector.Contract;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
    public class UpdateViewModel : DialogViewModelBase<bool>
    {
        private readonly DelegateCommand _downloadCommand;
        private readonly DelegateCommand _releaseNotesCommand;
        private Version _installedVersion;
        private Version _availableVersion;
        private string _releaseNotesUrl;
        private string _downloadUrl;

        public DelegateCommand DownloadCommand => this._downloadCommand;
        public DelegateCommand ReleaseNotesCommand => this._releaseNotesCommand;

        public UpdateViewModel()
        {
            this._downloadCommand = new DelegateCommand(this.DownloadCommand_Execute);
            this._releaseNotesCommand = new DelegateCommand(null);
        }

        public string Title { get => "Update"; }
        /// <summary>
        /// Pads the available version with spaces, so version 2.3.0 gives " Download Version 2.3.0
        /// ".
        /// </summary>
        public string ButtonText { get => $" Download Version {this.AvailableVersion} "; }

        public Version InstalledVersion
        {
            get => this._installedVersion;
            set => SetProperty(ref this._installedVersion, value);
        }

        public Version AvailableVersion
        {
            get => this._availableVersion;
            set => SetProperty(ref this._availableVersion, value);
        }

        public string ReleaseNotesUrl
        {
            get => this._releaseNotesUrl;
            set => SetProperty(ref this._releaseNotesUrl, value);
        }

        public string DownloadUrl
        {
            get => this._downloadUrl;
            set => SetProperty(ref this._downloadUrl, value);
        }

        private void DownloadCommand_Execute(object arg)
        {
            var url = this.DownloadUrl;
            // UseShellExecute must be true for a URL to open in its default handler; on .NET Core
            // and later it defaults to false, and starting a URL then fails.
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            // Closing with true reports to the caller that the download was started.
            this.OnCloseUi(true);
        }

        /// <summary>
        /// Replaces the base global CommandManager requery with CanExecuteChanged on each command,
        /// run after every value changed through SetProperty; the null checks allow a call before
        /// the constructor assigns the commands.
        /// </summary>
        protected override void InvalidateCanExecuteCommands()
        {
            this.DownloadCommand?.RaiseCanExecuteChanged();
            this.ReleaseNotesCommand?.RaiseCanExecuteChanged();
        }
    }
}
