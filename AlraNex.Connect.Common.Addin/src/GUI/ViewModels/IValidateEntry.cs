namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

/// <summary>
/// Unified contract for entries that can validate and report errors.
/// </summary>
public interface IValidateEntry
{
    /// <summary>
    /// Gets a human-readable description of the error (string.Empty if none).
    /// </summary>
    string ErrorDescription { get; }

    /// <summary>
    /// Gets a value indicating whether gets a value indicating whether this instance has errors.
    /// </summary>
    bool HasErrors { get; }

    /// <summary>
    /// Executes the validation logic.
    /// </summary>
    void Validate();
}
