using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlraNex.Connect.Common.Controls.ViewModels
{
  /// <summary>
  ///   Base class for all ViewModels in this application.
  /// </summary>
  /// <remarks>
  ///   Implements the INotifyPropertyChanged method to be used in the viewModels.
  /// </remarks>
  public abstract class ViewModelBase : INotifyPropertyChanged
  {
    private PropertyChangedEventHandler propertyChanged;

    private bool close;

    private readonly DelegateCommand closeWindowCommand;

    /// <summary>
    /// Initializes a new instance of the <see cref="ViewModelBase"/> class.
    /// </summary>
    public ViewModelBase()
    {
      // Every view model gets a close command that only sets Close to true.
      this.closeWindowCommand = new DelegateCommand(this.CloseWindow, this.CloseWindow_CanExecute);
    }

    /// <summary>
    /// This is the equivalent to implementing INotify for properties.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      add => this.propertyChanged += value;

      remove => this.propertyChanged -= value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the window bound to this model should be closed.
    /// </summary>
    public bool Close
    {
      get => this.close;
      // Raised only on change, so setting Close to true twice notifies once.
      set => this.SetProperty(ref this.close, value);
    }

    /// <summary>
    /// The method to determine if this window can be closed.
    /// </summary>
    /// <param name="obj">The object that may be need for determining this.</param>
    /// <returns>The state if the object can be closed.</returns>
    protected virtual bool CloseWindow_CanExecute(object obj)
    {
      return true;
    }

    /// <summary>
    /// Closes this object by setting the close property to true.
    /// </summary>
    /// <param name="obj">The optional object that may be need for determining this.</param>
    protected virtual void CloseWindow(object obj)
    {
      // Override to add work before the bound window closes.
      this.Close = true;
    }

    /// <summary>
    /// Is called to raise the property changed event.
    /// </summary>
    /// <param name="propertyName">The property name the event is raised for.</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      // call event handler if there are any
      this.propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Compares the current field value with the new field value and if they are not the same
    /// the field value is being changed and the property changed is raised.
    /// </summary>
    /// <typeparam name="T">The type of the given property.</typeparam>
    /// <param name="field">The field that shall be changed.</param>
    /// <param name="newValue">The new value for the field.</param>
    /// <param name="propertyName">The property name the event is raised for.</param>
    /// <returns>True if the value was changed and property channged was raised.</returns>
    protected bool SetProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
    {
      // object.Equals compares by value, so assigning an equal value raises no event and returns
      // false.
      if (!object.Equals(field, newValue))
      {
        field = newValue;
        this.propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
      }

      return false;
    }

    /// <summary>
    /// Shared by derived view models for bindings that close the window.
    /// </summary>
    public DelegateCommand CloseWindowCommand => this.closeWindowCommand;
  }
}
