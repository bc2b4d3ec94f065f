/*
 * Code-behind for the what's-new window, which loads its XAML and opens clicked hyperlinks outside
 * the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace AlraNex.Connect.Common.Addin.GUI.Views
{
    public partial class WhatsNewWindow : Window
    {
        public WhatsNewWindow()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the operating system open the URI with its default handler, and
            // Handled stops any further handling of the navigation request.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
