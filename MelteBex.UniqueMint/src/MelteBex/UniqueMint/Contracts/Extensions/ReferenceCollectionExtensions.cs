using System.Collections.Generic;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.UniqueMint.Contracts.Extensions;

/// <summary>
/// Collecting the references of a conversion.
/// </summary>
public static class ReferenceCollectionExtensions
{
    /// <summary>Adds the reference of the group from source to target.</summary>
    public static void AddReference(this ICollection<IntermediateReference> references, Identifier source, Identifier target, string groupName)
        => references.Add(new IntermediateReference(source, target, groupName));
}
