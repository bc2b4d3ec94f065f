using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;

namespace AlraNex.Connect.Common.Addin;

/// <summary>
/// Defines methods for managing suspected flags on packages in use modeling tool.
/// </summary>
/// <remarks>Implementations of this interface are responsible for clearing suspected flags from packages,
/// elements, or diagrams when changes are made with external client. The methods operate synchronously and may affect the
/// state of the in-memory model to indicate that modified elements are no longer considered as suspected.</remarks>
public interface ISuspectedFlagService
{
    /// <summary>
    /// Removes suspected flags some from the diagram modeled in EA.
    /// </summary>
    /// <param name="diagram">The diagram on which the suspected flags will be removed. Cannot be null.</param>
    void RemoveSuspectedFlags(Diagram diagram);

    /// <summary>
    /// Removes suspected flags from the specified model element in EA.
    /// </summary>
    /// <param name="element">The model element from which suspected flags will be removed.</param>
    void RemoveSuspectedFlags(Element element);

    /// <summary>
    /// Removes suspected flags from EA elements within the specified package.
    /// </summary>
    /// <param name="package">The package containing elements that may have suspected flags. Cannot be null.</param>
    void RemoveSuspectedFlags(Package package);
}
