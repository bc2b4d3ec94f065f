namespace AlraNex.Connect.Common.Addin.GUI.Contracts;

/// <summary>
/// Defines the contract for the BusyViewModel.
/// </summary>
public interface IBusyViewModel
{
    /// <summary>
    /// Gets or sets a value indicating whether this instance is busy.
    /// </summary>
    /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
    bool IsBusy { get; set; }

    /// <summary>
    /// Invalidates all DelegateCommand registered for busy switch.
    /// </summary>
    void InvalidateCommands();
}
