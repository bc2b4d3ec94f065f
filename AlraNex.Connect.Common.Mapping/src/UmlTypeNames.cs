/*
 * Converts between an AllUmlTypes value with arguments and a single string joined by
 * ExternalPropertyItem.Separator, with the type name always as the first token.
 */
using MelteBex.UniqueMint.Contracts.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using AlraNex.Connect.Common.Mapping;

internal static class UmlTypeNames
    {
        public static string JoinWithType(AllUmlTypes umlType, IEnumerable<string> args)
        {
            return new[] {umlType.ToStringFast()}.Concat(args).JoinNonEmpty(ExternalPropertyItem.Separator);
        }

        public static bool TrySplitType(string serializedValue, out AllUmlTypes umlType, out IEnumerable<string> args)
        {
            // Splitting a non-null string always gives at least one token, so only null input
            // makes this return false with no args.
            var tokens = serializedValue?.Split(ExternalPropertyItem.Separator, StringSplitOptions.None) ?? Array.Empty<string>();
            umlType = tokens.Length == 0 ? string.Empty.ToUmlType() : tokens[0].ToUmlType();
            args = tokens.Length > 1 ? tokens.Skip(1) : Array.Empty<string>();
            return tokens.Length > 0;
        }
    }
