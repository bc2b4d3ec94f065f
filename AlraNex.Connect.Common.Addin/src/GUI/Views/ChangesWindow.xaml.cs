using System.Windows;

namespace AlraNex.Connect.Common.Addin.GUI.Views
{
    /// <summary>
    /// Interaction logic for ChangesWindow.xaml
    /// </summary>
    public partial class ChangesWindow : Window
    {
        /// <summary>
        /// The window only builds its XAML, so whatever it shows comes from what the caller sets
        /// afterwards.
        /// </summary>
        public ChangesWindow()
        {
            InitializeComponent();
        }

    }
}
