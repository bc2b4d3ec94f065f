using AlraNex.Connect.Common.Addin.Settings.MigrateV15;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Configuration;

/// <summary>
/// Defines the contract for a store that manages mapping configurations for packages.
/// </summary>
/// <remarks>This interface is used by modeling tool connectors (e.g. for Windchill or Polarion)
/// to manage persistence and retrieval of configuration information. tightly coupled to  EA data.</remarks>
/// <typeparam name="T">The type of package configuration managed by this store. Must implement <see cref="IPackageConfiguration"/>.</typeparam>
public interface IMappingConfigurationStore<T> where T : class, IPackageConfiguration
{
    /// <summary>
    /// Determines whether the specified package element has a configuration notes entry.
    /// </summary>
    /// <remarks>This method may be used in modeling tool connectors allowing to check if a package element has associated Alranex configuration.
    /// Alternatively, this is used in the modeling tool plugin to verify if a newly added package element provides a 
    /// valid package configuration entry.</remarks>
    /// <param name="elementOfPackage">The package element to examine for a configuration. Cannot be null.</param>
    /// <returns>true if the package element has a configuration: otherwise, false.</returns>
    bool DoesPackageHaveConfiguration(Element elementOfPackage);

    /// <summary>
    /// Creates a new package configuration object establishing a link between the specified package element and a selected package.
    /// </summary>
    /// <param name="packageElement">The root element of the package to be configured. 
    /// This is the element for which the configuration will be created.</param>
    /// <param name="selectedPackageGuid">The unique identifier (GUID) of the selected package. 
    /// This is used to compare with the package containing the package property of the target element.</param>
    /// <returns>An instance of <typeparamref name="T"/> representing the newly created package configuration.</returns>
    T CreatePackageConfiguration(Element packageElement, string selectedPackageGuid);

    /// <summary>
    /// Retrieves the configuration information for a specified package asynchronously.
    /// </summary>
    /// <remarks>This method checks if a package configuration exists for the given package. If no configuration is found,
    /// it displays a warning message to the user. If a configuration exists, it attempts to load the configuration.
    /// Ensure that the specified package is valid to avoid exceptions during execution.</remarks>
    /// <param name="direction">The direction of synchronization (to/from/undefined) indicating how data should flow between the component and the package.</param>
    /// <param name="eaPackageWithMapping">The package element from which to retrieve the configuration. 
    /// Must not be <c>null</c>.</param>
    /// <param name="progressBar">An <see cref="IProgressBarScope"/> for monitoring the progress of the configuration loading. May be <c>null</c> if progress 
    /// monitoring is not required.</param>
    /// <param name="isDiagramOnlyExport">Indicates whether the export is intended to include only diagrams (true) or all model elements (false). 
    /// When true, the mapping configuration should include all model elements for usage in diagram mapping.</param>
    /// <returns>A <see cref="Task{T}"/> that represents the asynchronous operation. 
    /// The task result contains the package configuration information.</returns>
    Task<T> GetPackageConfigurationAsync(Direction direction, Package eaPackageWithMapping, IProgressBarScope progressBar, bool isDiagramOnlyExport);

    /// <summary>
    /// Loads configuration information from a specified package.
    /// </summary>
    /// <remarks>This method retrieves configuration information from a package based on its identifier and an associated element.
    /// It can be used to ensure that the correct configuration is applied when interacting with the package.</remarks>
    /// <param name="selectedPackageGuid">The unique identifier of the package from which to load the configuration.
    /// This identifier must not be null or empty.</param>
    /// <param name="elementOfPackage">An element that belongs to the package. This is used to identify the specific package context for 
    /// which the configuration is being loaded.</param>
    /// <param name="direction">The direction of synchronization (to/from/undefined) indicating how data should flow between the component and the package.</param>
    /// <param name="isDiagramOnlyExport">Indicates whether the export is intended to include only diagrams (true) or all model elements (false). 
    /// When true, the mapping configuration should include all model elements for usage in diagram mapping.</param>
    /// <returns>The loaded package configuration.</returns>
    T LoadConfigurationFromPackage(string selectedPackageGuid, Element elementOfPackage, 
        Direction direction = Direction.Undefined, bool isDiagramOnlyExport = false);

    /// <summary>
    /// Saves the specified package configuration.
    /// </summary>
    /// <remarks>This method saves the package configuration and logs any errors that occur during the process.
    /// Ensure that the package configuration is properly initialized before calling this method.</remarks>
    /// <param name="packageConfig">The package configuration to save. This parameter cannot be <c>null</c>.</param>
    void SaveConfigurationToPackage(T packageConfig);

    /// <summary>
    /// Updates the mapping configuration for the specified package element in the notes section.
    /// </summary>
    /// <remarks>This method removes existing configuration headers from the notes, inserts the specified mapping string
    /// in a proper formatted way, and persists the changes.</remarks>
    /// <param name="elementOfPackage">The package element to update. Cannot be null.</param>
    /// <param name="mappingString">The new mapping configuration header information to set on the package element. Only XML format is currently supported for persistence.</param>
    void UpdateMappingConfiguration(Element elementOfPackage, string mappingString);
}
