using System.Windows;

namespace AlraNex.Connect.Codebeamer.Addin
{
    /// <summary>
    /// Interaction logic for CodebeamerPackageConfigurationWindow.xaml: the package configuration dialog, bound to
    /// CodebeamerPackageConfigurationViewModel.
    /// </summary>
    public partial class CodebeamerPackageConfigurationWindow : Window
    {
        /// <summary>
        /// Only builds the XAML; the dialog service sets the view model as its data context.
        /// </summary>
        public CodebeamerPackageConfigurationWindow()
        {
            InitializeComponent();
        }
    }
}
