using System.Collections;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Mapping.Configuration.Extension;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;

namespace AlraNex.Connect.Common.Connector.Contract
{
    /// <summary>
    /// Post-import checks that report problems as records instead of throwing; an empty result
    /// means nothing was found.
    /// </summary>
    public static class ImportIntegrityCheck
    {
        /// <summary>
        /// Fields stay null when the element has no matching rule.
        /// </summary>
        public class ProblemRecord
        {
            public string? Name { get; set; }
            public string? Guid { get; set; }
            public string? ExternalIdString { get; set; }
            public MatchingRule? MatchingRule { get; set; }

            public override string ToString()
            {
                return $"{Name} {Guid} ({ExternalIdString}) MatchingRule: {MatchingRule}";
            }
        }

        public class IncorrectOwner : ProblemRecord
        {
            public string? OwnerName { get; set; }
            public string? OwnerGuid { get; set; }
            public string? OwnerExternalIdString { get; set; }
            public MatchingRule? OwnerMatchingRule { get; set; }

            public override string ToString()
            {
                return $"Incorrect owner: {base.ToString()} | Owner: {OwnerName} {OwnerGuid} ({OwnerExternalIdString}) OwnerMatchingRule: {OwnerMatchingRule}";
            }
        }

        public class UnsupportedTypeChange : ProblemRecord
        {
            public AllUmlTypes FromType { get; set; }
            public AllUmlTypes ToType { get; set; }

            public override string ToString()
            {
                return $"Unsupported type change: {base.ToString()} | FromType: {FromType} ToType: {ToType}";
            }
        }

        /// <summary>
        /// Gets the cached elements of the `importedModelView` and filters them using the `importElementFilter`.
        /// Can be used after an import operation to check the type changes and that all the owners are appropriate for all the imported packages.
        /// </summary>
        /// <param name="importedModelView">The imported model according to UM metadata cache</param>
        /// <param name="currentModelView">The current model according to UM metadata cache</param>
        /// <param name="usedMatchingRules">The matching rule of the external elements</param>
        /// <param name="importElementFilter">Filter to specify the imported elements to check</param>
        public static IEnumerable<ProblemRecord> IntegrityCheck(IModelView importedModelView, IModelView currentModelView,
            IReadOnlyDictionary<string, MatchingRule>? usedMatchingRules,
            Func<IReadOnlyIntermediateObject, bool> importElementFilter)
        {
            // A null dictionary is replaced with an empty one so every lookup simply misses and
            // leaves the rule null.
            usedMatchingRules ??= new Dictionary<string, MatchingRule>();
            var problemRecords = new List<ProblemRecord>();
            // Deferred query: it is enumerated once per loop below, so the filter runs twice for
            // each element.
            var importedModelReaderElements =
                importedModelView.CachedElements().OfType<IIntermediateObject>().Where(importElementFilter);

            // Check all the imported packages if they have proper owner or not
            foreach (var intermediateObject in importedModelReaderElements.Where(element => element.GetUmlType() == AllUmlTypes.Package))
            {
                var name = intermediateObject.GetPropertyValue("Name", "MyUml", "NONAME");

                var owner = importedModelView.GetOwnerObject(intermediateObject.Identifier);

                var ownerName = owner?.GetPropertyValue("Name", "MyUml", "NONAME") ?? "";

                // An owner without an Id, or with no object in the imported view, yields NotSet
                // (or null), and neither is reported as a problem below.
                var ownerType = owner?.Identifier.Id is { } id
                    ? importedModelView.GetObject((Identifier)id)?.GetUmlType()
                    : AllUmlTypes.NotSet;

                // Packages may only sit under packages; an unknown owner type is tolerated rather
                // than flagged.
                if (ownerType is not AllUmlTypes.Package and not AllUmlTypes.NotSet)
                {
                    // Only reached when the owner exists with a known non-package type, so owner
                    // is not null here. A missing rule leaves MatchingRule null rather than
                    // failing.
                    usedMatchingRules!.TryGetValue(intermediateObject.Identifier.Id, out var matchingRule);

                    usedMatchingRules!.TryGetValue(owner!.Identifier.Id, out var ownerMatchingRule);

                    problemRecords.Add(new IncorrectOwner
                    {
                        Name = name,
                        Guid = intermediateObject.Identifier.Id,
                        MatchingRule = matchingRule,

                        OwnerName = ownerName,
                        OwnerGuid = owner.Identifier.Id,
                        OwnerMatchingRule = ownerMatchingRule
                    });
                }
            }


            // Check all the imported elements if they have proper type or not
            foreach (var importedElement in importedModelReaderElements)
            {
                // Elements new in this import have no current counterpart, so a type change cannot
                // apply to them.
                if (currentModelView.GetObject(importedElement.Identifier) is not { } currentElement)
                    continue;
                bool isUnsupportedTypeChange = false;

                // The case if element is currently Class but has become Package
                if (importedElement.GetUmlType() == AllUmlTypes.Package)
                {
                    if (currentElement.GetUmlType() != AllUmlTypes.Package)
                    {
                        // Placeholders are checked against the current view here but against the
                        // imported view in the other branch; each side asks where the element is
                        // real.
                        isUnsupportedTypeChange = !importedElement.Identifier.IsPlaceholder(currentModelView);
                    }
                }
                // The case if element is currently Package but has become Class
                else
                {
                    // An imported type of NotSet means the type is unknown, not that it changed,
                    // so it is never reported.
                    if (currentElement.GetUmlType() == AllUmlTypes.Package &&
                        importedElement.GetUmlType() != AllUmlTypes.NotSet)
                    {
                        isUnsupportedTypeChange = !importedElement.Identifier.IsPlaceholder(importedModelView);
                    }
                }


                if (isUnsupportedTypeChange)
                {
                    var name = importedElement.GetPropertyValue("Name", "MyUml", "NONAME");

                    usedMatchingRules!.TryGetValue(importedElement.Identifier.Id, out var matchingRule);

                    problemRecords.Add(new UnsupportedTypeChange
                    {
                        Name = name,
                        Guid = importedElement.Identifier.Id,
                        MatchingRule = matchingRule,
                        FromType = currentElement.GetUmlType(),
                        ToType = importedElement.GetUmlType()
                    });
                }
            }

            return problemRecords;
        }
    }
}
