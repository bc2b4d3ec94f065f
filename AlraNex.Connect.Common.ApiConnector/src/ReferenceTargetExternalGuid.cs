using HtmlAgilityPack;
using MelteBex.DataModels.MyUml;
using MelteBex.UniqueMint;
using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;

namespace AlraNex.Connect.Common.ApiConnector;

/// <summary>
/// The format of an ExternalGuid target is: [Guid] (>> [ProjectId]) (>> [AbsoluteLocation])
/// </summary>
public static class ReferenceTargetExternalGuid
{
    public static readonly string Separator = ">>";

    public static string Format(string guid, string projectId, string location)
    {
        return string.IsNullOrEmpty(location)
            ? StringExtensions.JoinNonEmpty(Separator, new string[] { guid, projectId, location })
            : string.Join(Separator, guid, projectId, location);
    }

    public static bool TryParse(string referenceTargetString, out string guid, out string projectId, out string location)
    {
        // A null target yields no parts, so guid is empty and the parse fails. Parts past the
        // third are ignored.
        var parts = referenceTargetString?.Split(Separator) ?? Array.Empty<string>();
        guid = parts.Length > 0 ? parts[0] : "";
        projectId = parts.Length > 1 ? parts[1] : "";
        location = parts.Length > 2 ? parts[2] : "";

        // Only the guid is required; projectId and location may be empty.
        return !string.IsNullOrWhiteSpace(guid);
    }

    /// <summary>
    /// EaGuid-pointers (>>-referencing EAGuids) don't know all the things they are pointing to, and therefore compare-akka is not able to detect new contents which might be added (eg. adding a new constraint to an element).
    /// In this case forward-referencing GUIDs are more exact, but are failing in case of cascading operations, like removing a namespace.
    /// This function takes all the intermediate references and filters only duplicates: The ones where a valid connection exists and the remaining.
    /// </summary>
    public static IEnumerable<IntermediateReference> FilterDuplicateReferences(IEnumerable<IntermediateReference> allConnectors)
    {
        HashSet<string> duplicateReferenceDetection = new HashSet<string>(); //ensure, no reference is added twice

        // Grouping runs in order of first key appearance, so whichever kind of target comes first
        // in the input wins a duplicate key over the other kind.
        foreach (var group in allConnectors
                     .GroupBy(a => a.Target.Id.Contains(Separator)))
        {
            bool isExternalGuid = group.Key;

            foreach (var current in group)
            {
                string key;

                if (isExternalGuid)
                {
                    // Malformed external targets (blank guid) are dropped entirely, not passed
                    // through.
                    if (!TryParse(current.Target.Id, out var guid, out _, out _))
                        continue;

                    // Uses only the guid, so ">>" targets with the same group and guid but
                    // different project or location count as duplicates, and also clash with a
                    // plain target whose Id equals that guid.
                    key = current.GroupName + "_" + guid;
                }
                else
                {
                    key = current.GroupName + "_" + current.Target.Id;
                }

                // First occurrence per key is kept; later ones are skipped lazily as the sequence
                // is enumerated.
                if (duplicateReferenceDetection.Contains(key))
                    continue;

                duplicateReferenceDetection.Add(key);
                yield return current;
            }
        }
    }
}
