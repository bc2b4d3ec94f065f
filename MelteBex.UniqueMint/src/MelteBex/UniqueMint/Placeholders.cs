using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;

namespace MelteBex.UniqueMint;

/// <summary>
/// Placeholders stand for elements a model refers to but does not hold; they are grouped per source root under the fixed
/// placeholder package.
/// </summary>
public static class Placeholders
{
    /// <summary>The grouping package of a source root; the same root always gives the same identifier.</summary>
    public static Identifier GetPlaceholderGroupingPackageId(string rootId, string rootName)
        => new Identifier(GuidGenerator.GetGuid("PlaceholderGroupingPackage", rootId ?? string.Empty, rootName ?? string.Empty));

    /// <summary>The name of the grouping package: the root's name, or its id when it has none.</summary>
    public static string GetPlaceholderGroupingPackageName(string rootId, string rootName)
        => string.IsNullOrEmpty(rootName) ? rootId ?? string.Empty : rootName;

    /// <summary>The name of a placeholder object that stands for the external element with this id.</summary>
    public static string GetPlaceholderObjectName(string externalId) => "Placeholder " + externalId;
}
