/*
 * Abstract holder for one package's synchronization settings: the EA package element, package
 * guid, project id, direction, mapping XML, last-sync value and a string-to-string map of diagram
 * objects. The constructor sets the guid and fills the diagram map from a JSON tagged value on the
 * element. All other values are set later through the properties, and subclasses supply the
 * external id.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

using NLog;

using MelteBex.Components.EAAddinFramework.Contracts.Types;
using AlraNex.Connect.Common.Addin;
using AlraNex.Connect.Common.Addin.Contract;
using AlraNex.Connect.Common.Connector.Contract;

namespace AlraNex.Connect.Common.Addin.Configuration {
  public abstract class PackageConfiguration : IPackageConfiguration, IPackageBaseInfo {
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    private readonly Element _packageElement;
    private string _packageGuid;
    private string _projectId;
    private Direction _direction;
    private string _mappingString;
    private long _lastSync;
    private Dictionary<string, string> _diagramObjects;

    public PackageConfiguration(Element packageElement, string selectedPackageGuid) {
      _packageElement = packageElement;
      PackageGuid = selectedPackageGuid;
      DiagramObjects = ReadDiagramObjectsFromElement(packageElement);
    }

    public Element PackageElement { get { return _packageElement; } }
    public abstract string GetExternalId();
    public string PackageGuid { get => _packageGuid; set => _packageGuid = value; }
    public string ProjectId { get => _projectId; set => _projectId = value; }
    public Direction Direction { get => _direction; set => _direction = value; }
    public string MappingString { get => _mappingString; set => _mappingString = value; }
    public long LastSync { get => _lastSync; set => _lastSync = value; }
    public Dictionary<string, string> DiagramObjects { get => _diagramObjects; set => _diagramObjects = value; }

    /// <summary>
    /// A missing tag, empty text or JSON that fails to parse each gives an empty dictionary. Parse
    /// errors are logged, not thrown. Example: {"d1":"x"} gives one entry, while {"d1":1} fails
    /// because the value is not a string, and gives an empty map.
    /// </summary>
    private Dictionary<string, string> ReadDiagramObjectsFromElement(Element packageElement) {
      try {
        var tag = EaTaggedValueHelper.GetTaggedValue(packageElement, EaTaggedValueHelper.DiagramObjectsName);
        if (tag == null)
          return new Dictionary<string, string>();
        var json = EaTaggedValueHelper.GetStringFromTaggedValue(tag);
        if(string.IsNullOrEmpty(json))
          return new Dictionary<string, string>();
        return JsonSerializer.Deserialize<Dictionary<string, string>>(json);
      } catch(Exception ex) {
        logger.Error(ex, "ReadDiagramObjectsFromElement() - Cannot deserialize DiagramObjects-tag");
        return new Dictionary<string, string>();
      }
    }
  }
}
