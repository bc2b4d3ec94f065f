using AlraNex.Connect.Common.Controls.ViewModels;
using AlraNex.Connect.Common.Controls.Views;

namespace AlraNex.Connect.Common.Controls
{
    /// <summary>
    /// Static class to show the progress bar as a topmost window
    /// </summary>
    public static class ProgressbarExtensions
    {
        /// <summary>
        /// Topmost; returns the window shown, which the caller keeps for later updates and closing.
        /// </summary>
        public static ProgressBarWindow ShowTopmost(this ProgressBarWindow progressBar, string text = "")
        {
            // A null or closed window is replaced by a new one, which is returned, since the
            // parameter is a local copy of the caller's reference.
            if (progressBar == null || progressBar.WasClosed)
            {
                progressBar = new ProgressBarWindow();
            }

            // Blank or whitespace text leaves the current status unchanged.
            if (!string.IsNullOrWhiteSpace(text))
            {
                ((ProgressBarViewModel)progressBar.DataContext).StatusText = text;
            }

            progressBar.Topmost = true;
            progressBar.Visibility = System.Windows.Visibility.Visible;
            progressBar.Show();
            return progressBar;
        }

        /// <summary>
        /// Update
        /// </summary>
        public static void Update(this ProgressBarWindow progressBar, string progressStatus)
        {
            // Does nothing for a null window; the cast throws if DataContext isn't a
            // ProgressBarViewModel.
            if(progressBar != null)
            {
                ((ProgressBarViewModel)progressBar.DataContext).StatusText = progressStatus;
            }
        }
    }
}
