/*
 * Typed ICommand that forwards to the given delegates after casting the object parameter to TType.
 * Without a predicate it is always executable. CanExecuteChanged fires only when
 * RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace AlraNex.Connect.Common.Controls.ViewModels
{
  public sealed class DelegateCommand<TType> : ICommand
  {
    private readonly Predicate<TType> canExecute;
    private readonly Action<TType> execute;

    private EventHandler onCanExecuteChanged;

    public DelegateCommand(Action<TType> execute)
      : this(execute, null)
    {
    }

    public DelegateCommand(Action<TType> execute, Predicate<TType> canExecute)
    {
      this.execute = execute;
      this.canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
      // A parameter of another type, or null when TType is a value type, makes the cast throw.
      return this.canExecute?.Invoke((TType)parameter) ?? true;
    }

    public void Execute(object parameter)
    {
      this.execute((TType)parameter);
    }

    public event EventHandler CanExecuteChanged
    {
      add => this.onCanExecuteChanged += value;

      remove => this.onCanExecuteChanged -= value;
    }

    public void RaiseCanExecuteChanged()
    {
      this.onCanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
