/*
 * Base store that reads and writes a package's mapping configuration as tagged values on the
 * package's EA element. GetPackageConfigurationAsync first resolves the element. If the subclass
 * reports the stored configuration as invalid, or asks for the dialog, the registered
 * IConnectorMappingStore runs an interactive configuration step. The element is then re-read and
 * passed to the subclass's LoadConfigurationFromPackage. ConfigurationFromPackage is a helper for
 * subclasses: it picks the import or export mapping file by direction, takes the mapping XML from
 * the config tag or from a default file, and validates it. SaveConfigurationToPackage writes the
 * project id, direction and mapping XML after the same validate-and-repair step.
 */
using NLog;

using Microsoft.Extensions.DependencyInjection;

using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;

using AlraNex.Connect.Common.Addin;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;

using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Schema;

namespace AlraNex.Connect.Common.Addin.Configuration {
  /// <summary>
  /// Store to save and read configuration files containing export/import
  /// mapping for connector UF5 Client Connector
  /// </summary>
  public abstract class MappingConfigurationStore<TExternalId, T> : IMappingConfigurationStore<T>
    where T : class, IPackageConfiguration {

    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    protected readonly IServiceProvider _serviceProvider;
    protected IAppHelperService _appHelperService;
    protected IPathProviderService _pathProviderService;

    protected string _connectorName;

    public MappingConfigurationStore(IAppHelperService appHelperService, IPathProviderService pathProviderService, IServiceProvider serviceProvider) {
      _appHelperService = appHelperService;
      _pathProviderService = pathProviderService;
      _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Save the Configuration to an EA-package as tagged values
    /// </summary>
    /// <param name="packageConfig">The Configuration to be Saved</param>
    public virtual void SaveConfigurationToPackage(T packageConfig) {
      // Null input fails before any tagged value is written.
      if (packageConfig == null)
        throw new ArgumentNullException("packageConfig");
      Element packageElement = packageConfig.PackageElement;
      if (packageElement == null)
        throw new ConnectorException("packageConfig.packageElement must not be null");

      logger.Debug($"Save configuration to package '{packageElement.Name}' ({packageElement.Guid}).");

      var mappingString = packageConfig.MappingString;
      var errors = Map.ValidateXml(mappingString);
      // Invalid XML gets one repair attempt: it is re-serialized through Map and validated again.
      // The method throws only if the XML still fails.
      if (errors.Any()) {
        mappingString = new Map(mappingString).ToXmlString();
        errors = Map.ValidateXml(mappingString);
      }
      if (errors.Any()) {
        // Thrown before the tag writes below, so a rejected mapping leaves the package's tags
        // unchanged.
        throw new XmlSchemaValidationException("Invalid XML file: " + string.Join(";", errors));
      }

      // Project id, direction and mapping are written as three separate updates. Direction is
      // stored through ToString(), which gives its enum member name, such as "ToEa".
      EaTaggedValueHelper.AddOrUpdateTaggedValue(_appHelperService.EaRepository, packageElement, EaTaggedValueHelper.ProjectTagName, packageConfig.ProjectId);
      EaTaggedValueHelper.AddOrUpdateTaggedValue(_appHelperService.EaRepository, packageElement, EaTaggedValueHelper.DirectionTagName, packageConfig.Direction.ToString());
      EaTaggedValueHelper.AddOrUpdateTaggedValue(_appHelperService.EaRepository, packageElement, EaTaggedValueHelper.ConfigTagName, mappingString);

      if (logger.IsDebugEnabled) {
        logger.Debug(EaTaggedValueHelper.ProjectTagName + "=" + packageConfig.ProjectId);
        logger.Debug($"{EaTaggedValueHelper.DirectionTagName}={packageConfig.Direction}");
      }
    }

    protected abstract bool IsValidPackageConfiguration(Element eaPackageElementWithMapping);
    
    /// <summary>
    /// Subclasses override this to force the configuration step even when a valid configuration
    /// exists.
    /// </summary>
    protected virtual bool ShowImportExportDialog(Element eaPackageElementWithMapping) {
      return false;
    }

    public async Task<T?> GetPackageConfigurationAsync(Direction direction, Package? eaPackageWithMapping, IProgressBarScope progressBar, bool isDiagramOnlyExport) {
      // A missing package or package element returns null before the progress bar is touched.
      if (eaPackageWithMapping?.Element == null) {
        logger.Warn("No package selected");
        return null;
      }
      // The element is read through the repository, not taken from the package object.
      Element? packageElement = _appHelperService.EaRepository.GetElementFor(eaPackageWithMapping.Element);
      if (packageElement == null) {
        logger.Warn("No element selected");
        return null;
      }

      progressBar.Update("Getting configuration for selected package.");
      logger.Debug($"Get configuration for package '{packageElement.Name}' with guid '{packageElement.Guid}' for {direction}");

      // take package configuration from XML or ask user 
      if (!IsValidPackageConfiguration(packageElement) || ShowImportExportDialog(packageElement)) {
        logger.Debug("No (valid) configuration found, run simple package configuration");
        // The mapping store is resolved from the service provider on each call. A false result
        // means the step was cancelled, and null is returned.
        if (!await _serviceProvider.GetRequiredService<IConnectorMappingStore<TExternalId, T>>().ConfigureMappingForPackageAsync(eaPackageWithMapping, packageElement, direction, progressBar).ConfigureAwait(false))
        {
          logger.Debug("User abort.");
          return null;
        }
        // Re-read so that the load below sees tags changed by the configuration step.
        packageElement = _appHelperService.EaRepository.GetElementFor(eaPackageWithMapping.Element);
      }

      return LoadConfigurationFromPackage(eaPackageWithMapping.Guid, packageElement, direction, isDiagramOnlyExport);
    }
    /// <summary>
    /// Load a Configuration from the EA-System. The Configuration is read from a
    /// configuration plus association a Package/UserFeedback is stored in TaggedValues
    /// var packageConfig found in the tagged values of the package
    /// </summary>    
    /// <param name="selectedPackageGuid">the guid of the selected package</param>
    /// <param name="elementOfPackage">the element which belongs to the selected package</param>
    /// <returns>populated configuration file from EA</returns>

    public abstract T? LoadConfigurationFromPackage(string selectedPackageGuid, Element? elementOfPackage, Direction direction = Direction.Undefined, bool isDiagramOnlyExport = false); 

    /// <summary>
    /// Direction, mapping content and file name come back through ref parameters. The method
    /// returns a new configuration only when no mapping XML is found anywhere. Otherwise it returns
    /// null after filling mappingFileContent with validated XML.
    /// </summary>
    protected T? ConfigurationFromPackage(string selectedPackageGuid, Element? elementOfPackage, ref Direction direction, TaggedValue configIdTag, 
      ref string mappingFileContent, ref string mappingFileName, bool isDiagramOnlyExport) {
      // The Direction tag replaces the requested direction only for a diagram-only export.
      // Example: requested Undefined, tag FromEa and isDiagramOnlyExport true give FromEa, and so
      // the export mapping file.
      if (EaTaggedValueHelper.TryGetDirectionFromTaggedValue(elementOfPackage, out Direction dir)) {
        //user has chosen to synchronize diagram, in this case the direction is calculated from the diagram-mapping
        if (isDiagramOnlyExport) {
          direction = dir;
        }
      }
      // Undefined selects the import mapping file, just as ToEa does.
      switch (direction) {
        case Direction.ToEa:
          mappingFileName = _pathProviderService.ImportMappingFile;
          break;
        case Direction.FromEa:
          mappingFileName = _pathProviderService.ExportMappingFile;
          break;
        default:
          mappingFileName = _pathProviderService.ImportMappingFile;
          break;
      }

      // With no tag, or empty Notes, the default mapping file on disk is tried. If that file is
      // missing, a fresh configuration is returned and mappingFileContent stays null.
      if (string.IsNullOrEmpty(configIdTag?.Notes)) {
        // look somewhere on Application Data for a default mapping.xml file
        mappingFileContent = LoadDefaultMappingFileContent(mappingFileName);
        if (mappingFileContent == null) {
          return CreatePackageConfiguration(elementOfPackage, selectedPackageGuid);
        }
      } else {
        mappingFileContent = configIdTag.Notes;
      }

      // Same validate-then-repair step as in SaveConfigurationToPackage.
      var errors = Map.ValidateXml(mappingFileContent);
      if (errors.Any()) {
        mappingFileContent = new Map(mappingFileContent).ToXmlString();
        errors = Map.ValidateXml(mappingFileContent);
      }
      if (errors.Any()) {
        throw new XmlSchemaValidationException("Invalid XML file: " + string.Join(";", errors));
      }
      return null;
    }

    /// <summary>
    /// Returns null, not an empty string, for a missing file. ConfigurationFromPackage uses that
    /// null to switch to a new configuration.
    /// </summary>
    protected virtual string? LoadDefaultMappingFileContent(string mappingFileName) {
      logger.Info("LoadDefaultMappingConfig() - Mapping file: " + mappingFileName);
      if (!File.Exists(mappingFileName)) {
        logger.Info("LoadDefaultMappingConfig() - Mapping file does not exist.");
        return null;
      }
      string content = File.ReadAllText(mappingFileName);
      return content;
    }

    /// <summary>
    /// This will create a new Package config from the given EA package element
    /// </summary>
    /// <param name="packageElement">Element of package to create a package config from</param>
    /// <param name="selectedPackageGuid">Default value for PackageGuid</param>
    /// <returns>Newly created package config</returns>
    public abstract T CreatePackageConfiguration(Element? packageElement, string selectedPackageGuid); 

    public bool DoesPackageHaveConfiguration(Element? elementOfPackage) {
      // Only the last-sync tag is checked. A package that has project, direction and mapping tags
      // but has never been synced reports false.
      if (elementOfPackage?.TaggedValues
        .FirstOrDefault(a => a.Name == EaTaggedValueHelper.LastSyncTagName) != null)
        return true;
      return false;
    }

    public void UpdateMappingConfiguration(Element? elementOfPackage, string mappingString) {
      // A null element is logged and ignored. Only the config tag is replaced; the project and
      // direction tags stay as they are.
      if (elementOfPackage == null) {
        logger.Warn("UpdateMappingConfiguration() - No element selected");
        return;
      }
      EaTaggedValueHelper.AddOrUpdateTaggedValue(_appHelperService.EaRepository, elementOfPackage, EaTaggedValueHelper.ConfigTagName, mappingString);
    }
  }
}
