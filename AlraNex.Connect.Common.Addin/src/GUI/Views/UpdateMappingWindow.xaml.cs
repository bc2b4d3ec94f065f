/*
 * Code-behind for a window that holds a Telerik syntax editor. Once the window has loaded, it
 * registers XML taggers so the editor shows XML classification highlighting and foldable regions.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.SyntaxEditor.Taggers;
using Telerik.Windows.SyntaxEditor.Core.Tagging;

namespace AlraNex.Connect.Common.Addin.GUI.Views
{
    /// <summary>
    /// Interaction logic for UpdateMappingWindow.xaml
    /// </summary>
    public partial class UpdateMappingWindow : Window
    {
        public UpdateMappingWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The taggers need the syntaxEditor field, which InitializeComponent creates, and both are
        /// registered in the editor's TaggersRegistry.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var xmlTagger = new XmlTagger(this.syntaxEditor);
            this.syntaxEditor.TaggersRegistry.RegisterTagger<ClassificationTag>(xmlTagger);

            var foldingTagger = new XmlFoldingTagger(this.syntaxEditor);
            this.syntaxEditor.TaggersRegistry.RegisterTagger<FoldingRegionTag>(foldingTagger);
        }
    }
}
