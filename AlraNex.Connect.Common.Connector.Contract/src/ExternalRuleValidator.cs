/*
 * Checks mapping rules against the external system's item types, lookup values and link roles,
 * producing a lazy sequence of validation errors per rule. The constructor fixes the known item
 * types and lookup value sets, while AddSupportedType and AddLinkRoles widen what is accepted
 * afterwards. Validate dispatches on the rule's section: element and diagram rules need exactly
 * one type-name property, and every other property must name a lookup field of that type. Link
 * rules need exactly one link-role property naming a registered role. Export runs add the field
 * checks in ValidateExportProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Common.Connector.Contract;

public class ExternalRuleValidator<TExternalId> : IExternalRuleValidator
{
    /// <summary>
    /// Seeded from the item type dictionary's keys and grown by AddSupportedType, so it can hold
    /// names with no IItemType behind them.
    /// </summary>
    private readonly HashSet<string> _supportedTypeNames;
    private readonly IReadOnlyDictionary<string, IItemType<TExternalId>> _supportedItemTypes;
    private readonly IReadOnlyDictionary<TExternalId, HashSet<string>> _supportedLookups;
    /// <summary>
    /// Starts empty, so every link rule fails the role check until AddLinkRoles has been called.
    /// </summary>
    private readonly HashSet<string> _supportedLinkRoles = new();

    public ExternalRuleValidator(IReadOnlyDictionary<string, IItemType<TExternalId>> itemTypesByName, IReadOnlyDictionary<TExternalId, HashSet<string>> lookupsById)
    {
        _supportedTypeNames = new HashSet<string>(itemTypesByName.Keys);
        _supportedItemTypes = itemTypesByName;
        _supportedLookups = lookupsById;
    }

    public void AddLinkRoles(HashSet<string> linkRoles) => _supportedLinkRoles.UnionWith(linkRoles);
    /// <summary>
    /// A name added here but absent from the item type dictionary is accepted in Validate with no
    /// further checks on the rule's other properties.
    /// </summary>
    public void AddSupportedType(string typeName) => _supportedTypeNames.Add(typeName);

    /// <summary>
    /// Errors are produced lazily as the caller enumerates, and each yield break ends validation of
    /// this rule. Sections other than Element, Diagram and Link yield nothing.
    /// </summary>
    public IEnumerable<MappingValidationResult.ErrorSingle> Validate(MatchingRule matchingRule, bool isExport)
    {
        // A rule with no external properties gives one error carrying an empty value and the
        // rule's own line number.
        if (!matchingRule.ExternalProperties.Any())
        {
            yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertiesMissing,
                matchingRule.RuleSection.ToString(), new MappingValidationResult.ValueRecord("", matchingRule.LineNumber));
            yield break;
        }

        var section = matchingRule.RuleSection;
        switch (section)
        {
            case MappingSection.Element:
            case MappingSection.Diagram:
                if (!matchingRule.ExternalProperties.Any(p => p.Name == Map.ObjectType))
                {
                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyTypeNameMissing,
                        "TypeName", new MappingValidationResult.ValueRecord("", matchingRule.LineNumber));
                    yield break;
                }
                // A second type-name property is reported under ObsoletedMappingProperty and stops
                // all further checks.
                if (matchingRule.ExternalProperties.Count(p => p.Name == Map.ObjectType) > 1)
                {
                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ObsoletedMappingProperty,
                        "TypeName", new MappingValidationResult.ValueRecord("", matchingRule.LineNumber));
                    yield break;
                }
                var externalPropertyItem = matchingRule.ExternalProperties.Where(p => p.Name == Map.ObjectType).FirstOrDefault();
                if (!_supportedItemTypes.TryGetValue(externalPropertyItem.Value, out var itemType))
                {
                    // A known name without an item type passes silently. Only names in neither
                    // collection are reported, with the property's own line number.
                    if (_supportedTypeNames.Contains(externalPropertyItem.Value))
                        yield break;

                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyTypeMissing,
                        externalPropertyItem.Name, new MappingValidationResult.ValueRecord(externalPropertyItem.Value, externalPropertyItem.LineNumber));
                    yield break;
                }
                if (isExport)
                {
                    // Export-specific errors come before any per-property errors.
                    foreach (var result in ValidateExportProperties(itemType, externalPropertyItem))
                    {
                        yield return result;
                    }
                }
                foreach (var item in matchingRule.ExternalProperties.Where(a => a.Name != Map.ObjectType))
                {
                    // The server name is tried first, then the display name.
                    if (!itemType.TryGetFieldByServerName(item.Name, out var field) && !itemType.TryGetFieldByName(item.Name, out field))
                    {
                        yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyNotFound,
                            item.Name, new MappingValidationResult.ValueRecord(item.Value, item.LineNumber));
                        continue;
                    }
                    // special case where we read the actual name rather than the aliased (localized) name
                    if (!field.Name.Equals(item.Name) && !field.ServerName.Equals(item.Name))
                    {
                        yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyNotFound,
                            item.Name, new MappingValidationResult.ValueRecord(item.Value, item.LineNumber));
                        continue;
                    }
                    // Every property other than the type name must be a lookup field. A null or
                    // default lookup id counts as not a lookup.
                    if (field.LookupTypeId == null || field.LookupTypeId.Equals(default(TExternalId)))
                    {
                        yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyIsNotLookup,
                            field.Name, new MappingValidationResult.ValueRecord(item.Value, item.LineNumber));
                        continue;
                    }
                    // A lookup id with no registered value set skips value checking, so any value
                    // is accepted.
                    if (_supportedLookups.TryGetValue(field.LookupTypeId, out var supportedValues))
                    {
                        if (isExport)
                        {
                            // On export the whole value is compared ignoring case. For example,
                            // "draft" matches a set holding "Draft", and at most one error is
                            // given per property.
                            if (!supportedValues.Contains(item.Value, StringComparer.OrdinalIgnoreCase))
                            {
                                yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyIsWrongLookupValue,
                                    field.Name, new MappingValidationResult.ValueRecord(item.Value, item.LineNumber));
                            }
                        }
                        else
                        {
                            // On import, strictly validate lookup values
                            foreach (var lookupValue in item.GetMultiValue(out var multiValueOperation))
                            {
                                // On import each value from GetMultiValue is checked with the
                                // set's own comparer, so the case rules depend on how the set was
                                // built. Each bad value gets its own error.
                                if (!supportedValues.Contains(lookupValue))
                                {
                                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyIsWrongLookupValue,
                                        field.Name, new MappingValidationResult.ValueRecord(lookupValue, item.LineNumber));
                                }
                            }
                        }
                    }
                }
                break;
            case MappingSection.Link:
                if (!matchingRule.ExternalProperties.Any(p => p.Name == Map.LinkField))
                {
                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.LinkTypeExternalPropertyLinkRoleMissing,
                        "LinkRole", new MappingValidationResult.ValueRecord("", matchingRule.LineNumber));
                    yield break;
                }
                // Duplicate link-role properties are handled like duplicate type names above.
                if (matchingRule.ExternalProperties.Count(p => p.Name == Map.LinkField) > 1)
                {
                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ObsoletedMappingProperty,
                        "LinkRole", new MappingValidationResult.ValueRecord("", matchingRule.LineNumber));
                    yield break;
                }
                var linkRoleProperty = matchingRule.ExternalProperties.Where(p => p.Name == Map.LinkField).FirstOrDefault();
                if (linkRoleProperty != null && !_supportedLinkRoles.Contains(linkRoleProperty.Value))
                {
                    // Reuses the item type-missing error group, keyed by the link-field name.
                    yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ItemExternalPropertyTypeMissing,
                        Map.LinkField, new MappingValidationResult.ValueRecord(linkRoleProperty.Value, linkRoleProperty.LineNumber));
                    yield break;
                }
                break;
        }
    }

    /// <summary>
    /// Subclasses can override this to change which fields an export needs. Both checks run
    /// independently, so a type lacking both fields yields two errors. Both errors point at the
    /// type-name property's line.
    /// </summary>
    protected virtual IEnumerable<MappingValidationResult.ErrorSingle> ValidateExportProperties(IItemType<TExternalId> itemType,
        ExternalPropertyItem objectTypeRule)
    {
        if (!itemType.TryGetFieldByName("ea_guid", out _))
        {
            yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ExportSpecificPropertyMissing,
                "ea_guid", new MappingValidationResult.ValueRecord("ea_guid", objectTypeRule.LineNumber));
        }
        if (!itemType.TryGetFieldByName("my_uml_type", out _))
        {
            yield return new MappingValidationResult.ErrorSingle(MappingValidationResult.ErrorGroup.ExportSpecificPropertyMissing,
                "my_uml_type", new MappingValidationResult.ValueRecord("my_uml_type", objectTypeRule.LineNumber));
        }
    }
}
