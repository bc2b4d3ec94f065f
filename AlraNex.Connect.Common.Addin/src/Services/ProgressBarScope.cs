/*
 * Wraps a progress window opened through the app helper service. The view model holds the status
 * text and progress values, and Show creates the window on the UI thread; the constructor does
 * not. Text set by Show or Update becomes the base text to which UpdateProgressBar appends step
 * detail and a percentage. Disposing closes the window once, so the scope can enclose work in a
 * using block.
 */
#region Imports

using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Controls.ViewModels;
using AlraNex.Connect.Common.Controls.Views;
using System;
using System.Windows;

#endregion Imports

namespace AlraNex.Connect.Common.Addin.Services
{
    /// <summary>
    /// Release ProgressBar automatically if enclosing using-block has completed
    /// </summary>
    public class ProgressBarScope : IProgressBarScope
    {
        private readonly IAppHelperService _appHelperService;
        private readonly ProgressBarViewModel _progressBarViewModel;
        private ProgressBarWindow _progressBarWindow;
        private bool _isPropertyDisposed;
        /// <summary>
        /// Whether the window is taken to be visible. ShowWindowAction uses it to choose between
        /// creating the window and showing it again.
        /// </summary>
        private bool _progressBarVisible = false;
        /// <summary>
        /// Base status text, kept so that percentage updates can rebuild the full status line.
        /// </summary>
        private string _text = string.Empty;

        public ProgressBarScope(IAppHelperService appHelperService, string text)
        {
            // No window is opened here. The constructor ends by switching the view model to a
            // determinate bar from 0 to 1 at zero progress.
            _progressBarViewModel = new ProgressBarViewModel();
            _progressBarViewModel.ShowDetailProgressBar = false;
            if (!string.IsNullOrEmpty(text))
            {
                _text = text;
                _progressBarViewModel.StatusText = text;
            }
            else
            {
                _progressBarViewModel.StatusText = string.Empty;
            }
            _appHelperService = appHelperService;
            ShowProgressBar();
        }

        public void Hide()
        {
            // The window is closed and dropped rather than hidden, so a later Show creates a new
            // one.
            CloseWindow();
            _progressBarVisible = false;
        }

        public void Show()
        {
            Show(_text);
        }

        public void Show(string text)
        {
            // The window work is marshalled to the UI thread; the text update that follows goes
            // only to the view model.
            _appHelperService.InvokeOnUIThread(ShowWindowAction, false);
            _progressBarVisible = true;
            Update(text);
        }

        public void Update(string text)
        {
            UpdateStatusText(text);
        }

        private void CreateWindow()
        {
            _progressBarWindow = _appHelperService.ShowProgressWindow(_progressBarViewModel, WindowStartupLocation.CenterOwner);
            _progressBarVisible = _progressBarWindow != null;
        }

        private void CloseWindow()
        {
            _appHelperService.CloseProgressWindow(_progressBarWindow);
            _progressBarWindow = null;
        }

        private void UpdateStatusText(string text)
        {
            _text = text;
            _progressBarViewModel.StatusText = _text;
        }

        public void ShowProgressBar()
        {
            _progressBarViewModel.ShowDetailProgressBar = true;
            _progressBarViewModel.Min = 0.0d;
            _progressBarViewModel.Max = 1.0d;
            _progressBarViewModel.Progress = 0.0d;
        }

        public void UpdateProgressBar(double percentProgress)
        {
            UpdateProgressBar(string.Empty, percentProgress);
        }

        public void UpdateProgressBar(string stepDetailText, double percentProgress)
        {
            // A call after HideProgressBar turns the bar back on and resets its range.
            // percentProgress is a fraction from 0 to 1. With base text "Sync", 0.25 gives "Sync
            // (25%)", and with detail "Step" it gives "Sync - Step (25%)". The base text itself
            // stays unchanged.
            if (!_progressBarViewModel.ShowDetailProgressBar) { ShowProgressBar(); }
            if (string.IsNullOrEmpty(stepDetailText))
            {
                _progressBarViewModel.StatusText = $"{_text} ({percentProgress * 100d:0}%)";
            }
            else
            {
                _progressBarViewModel.StatusText = $"{_text} - {stepDetailText} ({percentProgress * 100d:0}%)";
            }
            _progressBarViewModel.Progress = percentProgress;
        }

        public void HideProgressBar()
        {
            _progressBarViewModel.ShowDetailProgressBar = false;
            _progressBarViewModel.Progress = 0.0d;
        }

        /// <summary>
        /// ProgressBarScope must subscribe to Progress event of synchronisation !!!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ProgressChanged(object sender, IConnectorProgress e)
        {
            // Forwards the fraction from the connector's progress event without any step detail
            // text.
            UpdateProgressBar(e.PercentProgress);
        }

        public bool IsDisposed { get { return _isPropertyDisposed; } }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call closes the window and sets the flags; later calls do nothing.
            // With disposing false, only the flags are set.
            if (!_isPropertyDisposed)
            {
                if (disposing)
                {
                    _appHelperService.CloseProgressWindow(_progressBarWindow);
                    _progressBarWindow = null;
                }
                _isPropertyDisposed = true;
                _progressBarVisible = false;
            }
        }

        private void ShowWindowAction()
        {
            try
            {
                // Creates the window on first use, and shows an existing window again if it is
                // marked not visible. After Hide the window is null, so this path creates a new
                // one. Any exception is swallowed.
                if (_progressBarWindow == null)
                {
                    CreateWindow();
                }
                else if (!_progressBarVisible)
                {
                    _progressBarWindow?.Show();
                }
            }
            catch { };
        }
    }
}
