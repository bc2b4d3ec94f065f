using System.Windows;

namespace AlraNex.Connect.Common.Controls.Views
{
  /// <summary>
  /// Interaction logic for MessageWindow.xaml.
  /// </summary>
  public partial class MessageWindow : Window
  {
    public MessageWindow()
    {
      // Builds the empty grid declared in the markup.
      this.InitializeComponent();
    }
  }
}
