namespace AlraNex.Connect.Common.Addin.GUI;

/// <summary>
/// Defines the contract for a ProjectInfo display.
/// </summary>
/// <typeparam name="T">Specifies the type of the ID for this ProjectInfo.</typeparam>
public interface IProjectInfo<T>
{
    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    string Description { get; set; }

    /// <summary>
    /// Gets the display name.
    /// </summary>
    string DisplayName { get; }

    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    T ID { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    string Name { get; set; }
}
