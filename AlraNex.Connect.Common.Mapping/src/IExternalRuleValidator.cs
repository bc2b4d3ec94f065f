/*
 * Declares a validator that is given supported type names and link roles, then checks one
 * MatchingRule and yields error entries for it.
 */
using System.Collections.Generic;

using MelteBex.UniqueMint;

namespace AlraNex.Connect.Common.Mapping
{
    public interface IExternalRuleValidator
    {
        void AddSupportedType(string typeName);

        void AddLinkRoles(HashSet<string> linkRoles);

        IEnumerable<MappingValidationResult.ErrorSingle> Validate(MatchingRule matchingRule, bool isExportMapping);
    }
}
