/*
 * Hooks a window's Closing event to a bindable command. Subscription waits for Loaded, when the
 * hosting window is resolved. Each Closing then runs CloseCommand with the CancelEventArgs as its
 * parameter, so the command can set Cancel to keep the window open. Detaching removes both
 * handlers and drops the window reference.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace AlraNex.Connect.Common.Controls.Behavior
{
  /// <summary>
  /// Extends the window to change the close behavior of the window.
  /// </summary>
  public class WindowCloseBehavior : Behavior<Window>
  {
    /// <summary>
    /// Defaults to null, in which case Closing proceeds without running any command.
    /// </summary>
    public static DependencyProperty CloseCommandProperty = DependencyProperty.Register(
      "CloseCommand",
      typeof(ICommand),
      typeof(WindowCloseBehavior),
      new FrameworkPropertyMetadata(null));

    private Window window;

    public ICommand CloseCommand
    {
      get => (ICommand)this.GetValue(CloseCommandProperty);
      set => this.SetValue(CloseCommandProperty, value);
    }

    protected override void OnAttached()
    {
      base.OnAttached();

      this.AssociatedObject.Loaded += this.AssociatedObject_Loaded;
    }

    protected override void OnDetaching()
    {
      this.AssociatedObject.Loaded -= this.AssociatedObject_Loaded;

      if (this.window != null)
      {
        this.window.Closing -= this.window_Closing;
        this.window = null;
      }

      base.OnDetaching();
    }

    private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
      // GetWindow returns null if the object is not hosted in a window, and then nothing is
      // hooked.
      this.window = Window.GetWindow(this.AssociatedObject);

      if (this.window != null)
      {
        this.window.Closing += this.window_Closing;
      }
    }

    private void window_Closing(object sender, CancelEventArgs e)
    {
      if (this.CloseCommand != null)
      {
        this.CloseCommand.Execute(e);
      }
    }
  }
}
