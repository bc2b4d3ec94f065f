using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace AlraNex.Connect.Common.Mapping.Converter
{
    public abstract partial class FromUmlMappingConverter
    {
        /// <summary>
        /// Converts one UML object into what its mapping describes on the external side: a connector
        /// matched by a link rule becomes one field reference from its source to its target element;
        /// any other mapped object becomes an item of the rule's external type with the mapped
        /// properties, the rule's fixed property values and its owner reference. The root (external
        /// type tag equal to the root type) is always converted and has no owner. Ignored and
        /// unmapped objects give nothing; their children are owned by the nearest converted ancestor.
        /// </summary>
        protected virtual IEnumerable<IIntermediateElement> ConvertInternal(IIntermediateObject objectToBeConverted)
        {
            if (_identifierSetForConvertingOnlyModelToBeConverted.Contains(objectToBeConverted.Identifier) || IgnoreObjectOnConvert(objectToBeConverted))
            {
                return Enumerable.Empty<IIntermediateElement>();
            }

            var isRoot = objectToBeConverted.MetaInfo.GetInfoTag(_map.MappingOptions.ExternalTypeTag) == _rootType;
            var mapping = _map.GetMappingFromMyUml(SourceRepository, objectToBeConverted);
            if (!isRoot && !mapping.Exists)
            {
                return Enumerable.Empty<IIntermediateElement>();
            }

            var allOutReferences = SourceRepository.GetOutReferences(objectToBeConverted.Identifier, null).ToList();
            if (!isRoot && !string.IsNullOrEmpty(mapping.LinkField))
            {
                var source = allOutReferences.FirstOrDefault(r => r.GroupName == "Source")?.Target;
                var target = allOutReferences.FirstOrDefault(r => r.GroupName == "Target")?.Target;
                if (source == null || target == null)
                {
                    return Enumerable.Empty<IIntermediateElement>();
                }

                return new[]
                {
                    mapping.LinkIsReversed
                        ? new IntermediateReference(target, source, _map.MappingOptions.FieldReferencePrefix + mapping.LinkField)
                        : new IntermediateReference(source, target, _map.MappingOptions.FieldReferencePrefix + mapping.LinkField)
                };
            }

            var resultObject = new IntermediateObjectBuilder(FilteredMetaInfoBuilder(objectToBeConverted.MetaInfo), objectToBeConverted.Identifier,
                Enumerable.Empty<IntermediateProperty>(), Enumerable.Empty<IIntermediateTag>());
            resultObject.MetaInfo.AddOrUpdateInfoTag(_map.MappingOptions.ExternalTypeTag, isRoot ? _rootType : mapping.ExternalType);
            // The API writer sorts new items by these (Sort::Ordinal comes with the object).
            resultObject.MetaInfo.AddOrUpdateInfoTag("Sort::UmlType", objectToBeConverted.GetUmlTypeString());
            resultObject.MetaInfo.AddOrUpdateInfoTag("Sort::Name", objectToBeConverted.GetPropertyValue("Name", "MyUml", ""));

            // The rule's fixed external values (e.g. a status) are what makes the item match it.
            foreach (var propertyValue in mapping.PropertyValues.Where(p => p.Name != Map.LinkField))
            {
                // A rule for any UML type writes the object's own type, which is how the item is read back.
                resultObject.AddOrUpdateProperty(propertyValue.Name, _map.MappingOptions.MappingNamespace,
                    string.Join(ExternalPropertyItem.Separator, propertyValue.GetMultiValue(out _)
                        .Select(v => propertyValue.Name == ConnectorStringConstants.my_uml_type && v == "#Any" ? objectToBeConverted.GetUmlTypeString() : v)));
            }

            // A diagram's modification date (ExternalWrapper.UpdateDiagramModifiedTag) makes a changed diagram an update.
            var diagramModified = objectToBeConverted.GetPropertyValue(ConnectorStringConstants.DiagramModifiedField, _map.MappingOptions.MappingNamespace, null);
            if (diagramModified != null)
            {
                resultObject.AddOrUpdateProperty(ConnectorStringConstants.DiagramModifiedField, _map.MappingOptions.MappingNamespace, diagramModified);
            }

            var resultReferences = new List<IntermediateReference>();
            MapProperties(objectToBeConverted, resultObject, mapping.PropertyMappings, allOutReferences, resultReferences);
            AdditionalMapping(objectToBeConverted, resultObject);

            if (!isRoot)
            {
                resultReferences.AddRange(allOutReferences.Where(r => _referenceWhitelist.Contains(r.GroupName)));
            }

            return new IIntermediateElement[] { resultObject.ToIntermediateObject() }.Concat(resultReferences);
        }
    }
}
