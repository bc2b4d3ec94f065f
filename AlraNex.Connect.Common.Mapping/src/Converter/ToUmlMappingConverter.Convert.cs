using AlraNex.Connect.Common.ApiConnector.Extensions;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;

namespace AlraNex.Connect.Common.Mapping.Converter
{
    public abstract partial class ToUmlMappingConverter
    {
        /// <summary>
        /// Converts one external item into the UML elements its mapping describes: the object of the
        /// rule's UML type carrying the external type and id, its stereotypes, mapped properties and
        /// tags, its owner, and a connector for each field reference a link rule matches. The root
        /// item (no owner) becomes a package when no rule matches it; other unmapped items give
        /// nothing. The names of the values written are kept in the meta tag "ImportedValues".
        /// </summary>
        protected virtual IEnumerable<IIntermediateElement> GetElements(IIntermediateObject sourceObject)
        {
            var owner = SourceRepository.GetOwner(sourceObject.Identifier);
            var mapping = _map.GetMappingToMyUml(sourceObject);
            if (!mapping.Exists && owner != null)
            {
                return Enumerable.Empty<IIntermediateElement>();
            }

            var umlType = mapping.Exists ? mapping.UmlType : AllUmlTypes.Package.ToStringFast();
            var resultObject = CreateObject(sourceObject.Identifier, "", umlType.ToUmlType(), false);
            resultObject.MetaInfo.AddOrUpdateInfoTag(_map.MappingOptions.ExternalTypeTag, sourceObject.MetaInfo.GetInfoTag(_map.MappingOptions.ExternalTypeTag));
            // An item written from EA stays known as such, so one deleted in EA is taken out of the tracker.
            resultObject.MetaInfo.SetOriginatesFromEa(sourceObject.MetaInfo.OriginatesFromEa());

            var importedValueNames = new List<string>();
            var externalId = GetExternalIdString(sourceObject.Identifier) ?? sourceObject.MetaInfo.GetInfoTag(_map.MappingOptions.ExternalIdTag);
            if (externalId != null)
            {
                AddExternalIdProperty(resultObject, externalId, importedValueNames);
            }

            var elements = resultObject.ApplyStereotypes(this, mapping.Stereotypes, true).ToList();
            elements.AddRange(MapProperties(sourceObject, resultObject, umlType, importedValueNames, mapping.PropertyMappings));
            AddAdditionalTags(sourceObject, resultObject, importedValueNames);

            var resultReferences = new List<IntermediateReference>();
            elements.AddRange(AddOwners(sourceObject, resultObject, resultReferences));
            if (owner != null)
            {
                resultReferences.Add(new IntermediateReference(resultObject.Identifier, owner, "Owner"));
            }

            foreach (var reference in SourceRepository.GetOutReferences(sourceObject.Identifier, null)
                         .Where(r => r.GroupName != "Owner" && r.GroupName.StartsWith(_map.MappingOptions.FieldReferencePrefix, StringComparison.Ordinal)))
            {
                var linkMapping = _map.GetMappingToMyUmlLink(reference);
                if (linkMapping.Exists)
                {
                    elements.AddRange(CreateConnector(linkMapping,
                        linkMapping.LinkIsReversed ? new IntermediateReference(reference.Target, reference.Source, reference.GroupName) : reference).Elements);
                }
            }

            resultObject.MetaInfo.AddOrUpdateInfoTag(StringConstants.ImportedValues, string.Join(",", importedValueNames));
            if (_usedMatchingRules != null && mapping.UsedMatchingRule != null)
            {
                _usedMatchingRules[resultObject.Identifier.Id] = mapping.UsedMatchingRule;
            }

            var result = resultObject.ToIntermediateObject();
            TraceType(sourceObject, result, mapping.UsedMatchingRule);
            return new IIntermediateElement[] { result }.Concat(elements).Concat(resultReferences);
        }
    }
}
