/*
 * Decides whether each add-in menu item is enabled for the current EA selection. The constructor
 * works out the package to use just once: the selected package itself, or the owning package of a
 * selected element or diagram. It then looks up, through EaHelper, the package that carries the
 * server configuration. SetMenuItemState reuses both results for every item. Each item code maps
 * to a rule that combines several checks: whether the package is a non-model package, the
 * Direction tagged value on the configured package's element, the last-sync and configuration
 * tags, and a contracts tag on the selected element. Codes with no rule are logged and disabled.
 */
using System.Linq;

using NLog;

using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using MelteBex.Components.EAAddinFramework.Addin;
using MelteBex.Components.EAAddinFramework.Addin.Menu;

using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Base.Configuration;

namespace AlraNex.Connect.Common.Addin.Base {
  internal class MenuItemStateEvaluator {
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    private readonly EAObject _selectedEaObject;
    private readonly Package? _selectedEaPackage;
    /// <summary>
    /// Null when no package could be resolved for the selection, or when EaHelper finds none.
    /// </summary>
    private readonly Package? _mappedInEaPackage;
    private readonly IExtendedRepository _repository;
    private readonly bool _handleEaToUfContractsEnabled;
    private readonly string _contractsTagName;

    public MenuItemStateEvaluator(EAObject selectedEaObject, IExtendedRepository repository, bool handleEaToUfContractsEnabled, string contractsTagName, string connectorName) {
      _selectedEaObject = selectedEaObject;
      _repository = repository;
      _handleEaToUfContractsEnabled = handleEaToUfContractsEnabled;
      _contractsTagName = contractsTagName;

      _selectedEaPackage = getSelectedEaPackage(_selectedEaObject);
      // Looked up only when a selected package was resolved; otherwise the rules fall back to the
      // selection's own Package.
      _mappedInEaPackage = _selectedEaPackage == null ? null : EaHelper.FindPackageWithServerConfiguration(repository, _selectedEaPackage);
    }

    public MenuStates SetMenuItemState(EAMenuItem m) {
      if (m == null || _selectedEaObject == null) {
        return MenuStates.MenuStateDisabled;
      }
      // Prefers the configured package's element and falls back to the selection's Package
      // element. When neither exists, the result is null, and every rule that needs it returns
      // disabled.
      Element? elementOfPackage = _mappedInEaPackage?.Element != null ?_repository.GetElementFor(_mappedInEaPackage.Element) :
                                  _selectedEaObject?.Package?.Element != null ? _repository.GetElementFor(_selectedEaObject.Package.Element) : null;

      string name = m.Name;
      logger.Debug($"{name}: m.enabled={m.IsEnabled}; IsSelectedPackage={_selectedEaPackage != null}; p.isModel={_selectedEaPackage?.IsModel}");
      // Item codes are compared as exact strings, in the "001" format.
      switch (m.ItemIndex) {
        case "021":
          // "021" needs the handleEaToUfContractsEnabled flag plus a selected package, element or
          // diagram. It ignores the configured package.
          if (!_handleEaToUfContractsEnabled || (_selectedEaObject.Package == null && _selectedEaObject.Element == null && _selectedEaObject.Diagram == null))
            return MenuStates.MenuStateDisabled;
          return MenuStates.MenuStateEnabled;
        case "031": // Open in browser
          // Open in browser is enabled either on an element carrying the contracts tag or inside a
          // package whose direction allows import.
          if (!HasEAContract(_selectedEaObject.Element)) {
            // Without the contracts tag, a missing package element disables the item. A package
            // whose direction lookup fails still counts as import (see IsImportPackage).
            if (elementOfPackage == null || !IsImportPackage(elementOfPackage))
              return MenuStates.MenuStateDisabled;
          }
          return MenuStates.MenuStateEnabled;
        case "001": // Import
          // "001" needs a non-model package whose configured element has Direction ToEa, or whose
          // direction lookup fails.
          if (!IsContractsPackageAndConfigurable(_selectedEaPackage) || elementOfPackage == null || !IsExportPackage(elementOfPackage))
            return MenuStates.MenuStateDisabled;
          return MenuStates.MenuStateEnabled;
        case "002": // Export
          // "002" mirrors "001", but accepts FromEa instead of ToEa.
          if (!IsContractsPackageAndConfigurable(_selectedEaPackage) || elementOfPackage == null || !IsImportPackage(elementOfPackage))
            return MenuStates.MenuStateDisabled;
          return MenuStates.MenuStateEnabled;
        case "003": // Attach diagrams
          // "003" needs an explicit ToEa direction and a set last-sync tag. A failed direction
          // lookup disables it.
          if (!IsContractsPackageAndConfigurable(_selectedEaPackage) || elementOfPackage == null || !IsAnalyzeExportPackage(elementOfPackage))
            return MenuStates.MenuStateDisabled;
          return MenuStates.MenuStateEnabled;
        case "032": // Update mapping
        case "033": // Validate mapping
          // Both codes need a configuration tag on the element and a direction that can be read.
          if (!IsContractsPackageAndConfigurable(_selectedEaPackage) || elementOfPackage == null || !IsDiagramOnlyContractsPackage(elementOfPackage))
            return MenuStates.MenuStateDisabled;
          return MenuStates.MenuStateEnabled;
        case "022": // Deleted elements (submenu)
        case "023": // Unassign "deleted" stereotype
        case "024": // Delete elements from project
          // Only the non-model check applies here; no tagged values are read.
          if (!IsContractsPackageAndConfigurable(_selectedEaPackage))
            return MenuStates.MenuStateDisabled;
          return MenuStates.MenuStateEnabled;
        default:
          logger.Warn("GetMenuState unhandled for '" + name + "'");
          logger.Trace($"{name}: {MenuStates.MenuStateDisabled}");
          return MenuStates.MenuStateDisabled;
      }
    }

    /// <summary>
    /// eaObj is used only for the null check; the rest reads _selectedEaObject, which the
    /// constructor assigns before calling this. An element or diagram resolves to its package
    /// through PackageID, and any other kind of selection gives null.
    /// </summary>
    private Package? getSelectedEaPackage(EAObject eaObj) {
      if (eaObj == null)
        return null;
      if (_selectedEaObject.ObjCase == EAObject.ObjOneofCase.Package)
        return _selectedEaObject.Package;
      if (_selectedEaObject.IdentifiableObj is Element e)
        return _repository.GetPackageById(e.PackageID);
      else if (_selectedEaObject.IdentifiableObj is Diagram d)
        return _repository.GetPackageById(d.PackageID);
      return null;
    }

    private bool IsContractsPackageAndConfigurable(Package? package) {
      // Excludes model roots, so selecting the top-level model disables every item that uses this
      // check.
      return package != null && !package.IsModel;
    }

    private bool IsExportPackage(Element eaElement) {
      // If the direction lookup fails, the package counts as export; otherwise only ToEa counts.
      return !EaTaggedValueHelper.TryGetDirectionFromTaggedValue(eaElement, out Direction direction) ||
        direction == Direction.ToEa;
    }

    private bool IsImportPackage(Element eaElement) {
      // If the direction lookup fails, the package counts as import; otherwise only FromEa counts.
      return !EaTaggedValueHelper.TryGetDirectionFromTaggedValue(eaElement, out Direction direction) ||
        direction == Direction.FromEa;
    }

    private bool IsAnalyzeExportPackage(Element eaElement) {
      // Unlike the two checks above, a failed direction lookup gives false here.
      return EaTaggedValueHelper.TryGetDirectionFromTaggedValue(eaElement, out Direction direction) &&
        (direction == Direction.ToEa && EaTaggedValueHelper.LastSyncIsSet(eaElement));
    }

    private bool IsDiagramOnlyContractsPackage(Element eaElement) {
      // The parsed direction is thrown away; only whether the lookup succeeded matters.
      return EaTaggedValueHelper.DoesPackageHaveConfiguration(eaElement) && EaTaggedValueHelper.TryGetDirectionFromTaggedValue(eaElement, out Direction direction);
    }

    /// <summary>
    /// Checks if the contracts tag is set on the selected element
    /// </summary>
    /// <param name="eaElement">Selected Element</param>
    /// <returns>true if contracts tag has been set</returns>
    private bool HasEAContract(Element? eaElement) {
      // Assigning a null Element to the interface keeps it null, so no element means no contract.
      ITaggedObject objWithTaggedValue = eaElement;
      if (objWithTaggedValue == null)
        return false;
      string? contractsTagValue = EaTaggedValueHelper.GetTaggedValue(objWithTaggedValue, _contractsTagName)?.Value;
      // A tag that exists but has an empty value counts as no contract.
      return !string.IsNullOrEmpty(contractsTagValue);
    }
  }
}
