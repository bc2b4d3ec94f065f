using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace AlraNex.Connect.Common.Controls.Views
{
  /// <summary>
  ///   Is the interaction logic for a window showing the progress of a running operation.
  /// </summary>
  public partial class ProgressBarWindow : Window
  {
    public ProgressBarWindow()
    {
      // Reset to false here and set to true by the Closing handler, so callers can poll whether
      // the window was closed.
      this.WasClosed = false;
      this.InitializeComponent();
      this.Closing += this.ProgressBarWindow_Closing;
      // Any mouse press on the window surface can start a drag, not only the title bar.
      this.MouseDown += this.DragWindow;
    }

    public bool WasClosed { get; set; }

    public bool CanBeDragged { get; set; } = true;

    private void DragWindow(object sender, MouseButtonEventArgs e)
    {
      // DragMove is only valid while the left button is down, so other buttons are ignored.
      if (this.CanBeDragged && e.ChangedButton == MouseButton.Left)
      {
        this.DragMove();
      }
    }

    /// <summary>
    ///   Event handler for the closing event to record that this window was closed.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void ProgressBarWindow_Closing(object sender, CancelEventArgs e)
    {
      // Set on Closing, before the close completes, so it is also true if another Closing handler
      // cancels the close.
      this.WasClosed = true;
    }
  }
}
