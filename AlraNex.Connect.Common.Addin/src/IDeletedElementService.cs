using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin;

/// <summary>
/// Defines methods for managing package elements that have been deleted in modeling tool.
/// </summary>
/// <remarks>Implementations of this interface are responsible for removing deleted packages and unassigning
/// associated stereotypes. The methods are asynchronous and intended for scenarios such as cleanup after package
/// deletion events.</remarks>
public interface IDeletedElementService
{
    /// <summary>
    /// Removes the specified item asynchronously.
    /// </summary>
    /// <param name="package">The package from which the item will be removed. The package must not be null.</param>
    /// <returns>A task that represents the asynchronous remove operation.</returns>
    Task RemoveItemAsync(Package package);

    /// <summary>
    /// Removes the stereotype associated with the specified package asynchronously.
    /// </summary>
    /// <param name="package">The package from which the stereotype will be unassigned. Cannot be null.</param>
    /// <returns>A task that represents the asynchronous unassign operation.</returns>
    Task UnassignStereotypeAsync(Package package);
}
