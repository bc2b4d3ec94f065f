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
        /// Topmost
        /// </summary>
        public static void ShowTopmost(this ProgressBarWindow progressBar, string text = "")
        {
            // A null or closed window is replaced by a new one, but the caller's variable still
            // holds the old reference, because the parameter is a local copy.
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
