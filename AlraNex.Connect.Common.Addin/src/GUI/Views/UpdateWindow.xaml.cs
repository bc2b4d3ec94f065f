/*
 * Code-behind for the update window; it only loads the XAML content.
 */
using System.Windows;

namespace AlraNex.Connect.Common.Addin.GUI.Views
{
    public partial class UpdateWindow : Window
    {
        public UpdateWindow()
        {
            InitializeComponent();
        }
    }
}
