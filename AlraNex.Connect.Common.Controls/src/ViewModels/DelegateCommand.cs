using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace AlraNex.Connect.Common.Controls.ViewModels
{
  /// <summary>
  /// Is a <see cref="ICommand"/> implementation used for MVVM approach to define this so called commands.
  /// </summary>
  [SuppressMessage(
    "StyleCop.CSharp.ReadabilityRules",
    "SA1649:File name should match first type name",
    Justification = "Reviewedg. Same reason as for ApplicationResourceDictionary")]
  public class DelegateCommand : ICommand
  {
    /// <summary>
    /// Null means the command can always execute.
    /// </summary>
    private readonly Predicate<object> canExecute;
    private readonly Action<object> execute;

    private EventHandler onCanExecuteChanged;

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateCommand"/> class.
    /// </summary>
    /// <param name="execute">The logic that is normally executed when the command is invoked.</param>
    public DelegateCommand(Action<object> execute)
      : this(execute, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateCommand"/> class.
    /// </summary>
    /// <param name="execute">The logic that is normally executed when the command is invoked.</param>
    /// <param name="canExecute">A predicate to determine whether the <paramref name="execute"/> method can be executed or not.</param>
    public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
    {
      // Not checked for null; Execute throws if no action was given.
      this.execute = execute;
      this.canExecute = canExecute;
    }

    /// <summary>
    /// Occurs when changes occur that affect whether or not the command should execute.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
      // Handlers are only notified by RaiseCanExecuteChanged, never by the CommandManager requery.
      add => this.onCanExecuteChanged += value;

      remove => this.onCanExecuteChanged -= value;
    }

    /// <summary>
    /// Defines the method that determines whether the command can execute in its current state.
    /// </summary>
    /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
    /// <returns>true if this command can be executed; otherwise, false.</returns>
    public bool CanExecute(object parameter)
    {
      // Without a predicate the command is always enabled.
      return this.canExecute?.Invoke(parameter) ?? true;
    }

    /// <summary>
    /// Defines the method to be called when the command is invoked.
    /// </summary>
    /// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
    public void Execute(object parameter)
    {
      this.execute(parameter);
    }

    /// <summary>
    /// Raises the CanExecuteChanged event.
    /// </summary>
    public void RaiseCanExecuteChanged()
    {
      // Call this whenever the predicate's inputs change so bound controls re-query CanExecute.
      this.onCanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
