using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels
{
    /// <summary>
    /// Base for view models: raises property change notifications and re-queries command state
    /// after each change.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Call it in order to indicate to the UI that this(UI) needs to update its value
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Call it in order to update the reference of a property save
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="newValue"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected bool SetProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            // Object.Equals handles null on either side, so setting null over null raises nothing
            // and returns false.
            if (!Object.Equals(field, newValue))
            {
                field = newValue;
                this.UpdatePropertyChanged(propertyName);
                // Runs after the notification so command states see the new value; the base
                // version re-queries all WPF commands.
                this.InvalidateCanExecuteCommands();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises PropertyChanged
        /// </summary>
        /// <param name="propertyName"></param>
        protected void UpdatePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// If overridden resubmits the commands to the command manager so that the associated button can disable again
        /// </summary>
        /// <remarks>This is called whenever SetProperty is called with a new value</remarks>
        protected virtual void InvalidateCanExecuteCommands()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
