/*
 * Code-behind for the server configuration window; the constructor only loads the content defined
 * in XAML through InitializeComponent.
 */
using System.Windows;

namespace AlraNex.Connect.Common.Addin.GUI.Views
{
    /// <summary>
    /// Interaction logic for ServerConfigurationWindow.xaml
    /// </summary>
    public partial class ServerConfigurationWindow : Window
    {
        public ServerConfigurationWindow()
        {
            InitializeComponent();
        }
    }
}
