using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.GUI;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Contract;

/// <summary>
/// Represents the fundamental functions that are implemented by connectors.
/// </summary>
/// <remarks>This interface should be implemented by connectors that provide import/export functionalities for specific tasks. 
/// In general, this involves storing configuration information in the EA model.</remarks>
/// <typeparam name="TExternalId">The type of the external identifier of the package/model.</typeparam>
/// <typeparam name="TPackageConfiguration">The type of package configuration used by the connector.</typeparam>
public interface IAddIn<TExternalId, TPackageConfiguration>
    where TPackageConfiguration : class, IPackageConfiguration
{
    /// <summary>
    /// Gets or sets the connector used for core operations such as export and import, package 
    /// mapping management, and mapping configuration store access.
    /// </summary>
    IConnectorMappingStore<TExternalId, TPackageConfiguration> Connector { get; set; }

    /// <summary>
    /// Gets or sets the error handler service for contextual error handling and user notifications.
    /// </summary>
    IErrorHandler ErrorHandler { get; set; }
}

/// <summary>
/// Represents the mapping store component of a connector, providing core connector operations 
/// and access to the mapping configuration store.
/// </summary>
/// <remarks>This interface combines the connector's operational methods (such as export and import) 
/// with access to the mapping configuration store, which is responsible for persisting mapping 
/// configurations in EA stored XML within the EA model.</remarks>
/// <typeparam name="TExternalId">The type of the external identifier of the package/model.</typeparam>
/// <typeparam name="TPackageConfiguration">The type of package configuration managed by this store.
/// Must implement <see cref="IPackageConfiguration"/>.</typeparam>
public interface IConnectorMappingStore<TExternalId, TPackageConfiguration> : IConnector<TExternalId>
    where TPackageConfiguration : class, IPackageConfiguration
{
    /// <summary>
    /// Gets the mapping configuration store for accessing and managing package configurations.
    /// </summary>
    IMappingConfigurationStore<TPackageConfiguration> ConfigurationStore { get; }
}

/// <summary>
/// Defines the contract for a connector that provides common EA-side 
/// operations such as export/import handling, mapping management and configuration handling.
/// </summary>
/// <typeparam name="TExternalId">The type used to uniquely identify packages of the external modeling tool.</typeparam>
public interface IConnector<TExternalId>
{
    /// <summary>
    /// Retrieves a URL to open the modeling tool in a web browser based on the specified element.
    /// 
    /// <para>
    /// Usually, this depends on the kind of element selected in the tree view. 
    /// For example, requirements or diagrams might have default web views. 
    /// In addition, defining <b>alias</b> mappings can provide quick access to 
    /// other web views, such as a specific web part in the case of Polarion.
    /// </para>
    /// 
    /// <para>
    /// When an alias is defined, special reference notes may be added to the 
    /// corresponding element. If no specific definition is found, the package 
    /// URL is used as a fallback.
    /// </para>
    /// 
    /// <para>
    /// Alias definitions are stored in the <see cref="Configuration.IPackageConfiguration.MappingString"/>
    /// of the connected package (<paramref name="configuredPackage"/> and its parent packages).
    /// By default, the <b>Alias</b> attribute defines the connector used to open the 
    /// external web view.
    /// </para>
    /// </summary>
    /// <param name="configuredPackage">
    /// The configured package used to determine the package URL and mapping configuration.
    /// </param>
    /// <param name="selectedElement">
    /// The selected element used to determine the URL to be used.
    /// If <c>null</c>, the package URL is returned instead.
    /// </param>
    /// <returns>
    /// A task that returns the requested URL, or <c>null</c> if no URL could be determined.
    /// </returns>
    Task<string> GetBrowserUrlFromElementAsync(Package configuredPackage, IEABaseObj selectedElement);

    /// <summary>
    /// Configures the mapping for a specified package in a modeling tool and updates the UI accordingly.
    /// </summary>
    /// <param name="selectedPackage">The modeling tool to be mapped. Cannot be null.</param>
    /// <param name="selectedPackageElement">The selected package element that serves as the root for the mapping. Cannot be null.</param>
    /// <param name="direction">The direction of the configuration.</param>
    /// <param name="progressBar">An optional progress bar interface to update progress during the configuration process. <c>null</c> if not used.</param>
    /// <returns><c>true</c> if the mapping configuration was successfully set; otherwise, <c>false</c>.</returns>
    Task<bool> ConfigureMappingForPackageAsync(Package selectedPackage, Element selectedPackageElement, Direction direction, IProgressBarScope progressBar);

    /// <summary>
    /// Exports models from EA to the external modeling tool.
    /// </summary>
    /// <param name="diagramsOnly">If only diagrams should be exported.</param>
    /// <param name="selectedEaPackage">The selected EA package root element. Can be null to use the EA repository root as default.</param>
    /// <remarks>The method may be overriden in the connector if additional steps are needed for the export process.</remarks>
    Task ExportToServerAsync(bool diagramsOnly, Package selectedEaPackage);

    /// <summary>
    /// Imports the selected package from the modeling tool into EA.
    /// </summary>
    Task ImportFromServerAsync(Package selectedEaPackage);

    /// <summary>
    /// Manages the server settings by displaying the server configuration dialog.
    /// </summary>
    /// <returns>true if the server settings were successfully saved; otherwise, false.</returns>
    Task<bool> ManageServerSettingsAsync();

    /// <summary>
    /// Opens the import/export mapping configuration dialog for the package the package element is representing asynchronously and updates the mapping configuration 
    /// if approved by the user.
    /// </summary>
    /// <param name="selectedPackage">The selected EA package.</param>
    /// <param name="selectedPackageElement">The selected package element from the tree view.</param>
    Task UpdateMappingForPackageAsync(Package selectedPackage, Element selectedPackageElement);

    /// <summary>
    /// Validates the mapping for the selected package and updates the validation state accordingly.
    /// </summary>
    /// <param name="selectedPackage">The selected EA package.</param>
    /// <param name="selectedPackageElement">The selected package element from the tree view.</param>
    Task ValidatePackageMappingAsync(Package selectedPackage, Element selectedPackageElement);

    /// <summary>
    /// Validates mapping rules for export and import process.
    /// </summary>
    /// <param name="externalId">The id of the external package.</param>
    /// <param name="mapping">The mapping information.</param>
    /// <param name="isExport">True, if this is an export, False for import.</param>
    Task ValidateMappingRulesAsync(TExternalId externalId, Mapping.Map mapping, bool isExport);
}
