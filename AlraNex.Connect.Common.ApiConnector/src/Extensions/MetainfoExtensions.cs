/*
 * Reads and writes boolean marker tags in item meta info, and reads the sort ordinal of write
 * tasks. Each flag is stored as the string "true"; any other value or a missing tag reads as
 * false. The Set methods only add the tag when the value is true, so passing false never clears a
 * tag already present.
 */
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Extensions;
public static class MetaInfoExtensions
{
    private const string OriginatesFromEaTag = "originatesFromEa";
    private const string ObsoleteItemsContainerTag = "obsoleteItemsContainer";
    private const string RestoredObsoleteTag = "restoredObsolete";
    private const string DiagramDeletedInEaTag = "diagramDeletedInEa";

    public static bool OriginatesFromEa(this IReadOnlyMetaInfo metaInfo)
        => metaInfo.GetInfoTag(OriginatesFromEaTag) == "true";

    public static void SetOriginatesFromEa(this MetaInfoBuilder metaInfoBuilder, bool value)
    {
        if (value)
            metaInfoBuilder.AddOrUpdateInfoTag(OriginatesFromEaTag, "true");
    }

    public static bool IsObsoleteItemsContainer(this IReadOnlyMetaInfo metaInfo)
        => metaInfo.GetInfoTag(ObsoleteItemsContainerTag) == "true";

    public static void SetObsoleteItemsContainer(this MetaInfoBuilder metaInfoBuilder, bool value)
    {
        if (value)
            metaInfoBuilder.AddOrUpdateInfoTag(ObsoleteItemsContainerTag, "true");
    }

    public static bool IsRestoredObsolete(this IReadOnlyMetaInfo metaInfo)
        => metaInfo.GetInfoTag(RestoredObsoleteTag) == "true";

    public static IIntermediateObject WithMetaTagRestoredObsolete(this IIntermediateObject io)
        => io.WithMetaTag(RestoredObsoleteTag, "true");

    public static bool IsDiagramDeletedInEa(this IReadOnlyMetaInfo metaInfo)
        => metaInfo.GetInfoTag(DiagramDeletedInEaTag) == "true";

    public static IIntermediateObject WithMetaTagDiagramDeletedInEa(this IIntermediateObject io)
        => io.WithMetaTag(DiagramDeletedInEaTag, "true");

    /// <summary>
    /// Missing, empty or non-numeric ordinals all give 0, so such tasks sort alongside tasks whose
    /// ordinal is 0.
    /// </summary>
    public static int GetTaskSortPosition(this IReadOnlyMetaInfo writeTask)
    {
        if (writeTask == null)
            return 0;

        var sortStr = writeTask.GetInfoTag("Sort::Ordinal");
        if (string.IsNullOrEmpty(sortStr))
            return 0;

        // TryParse leaves 0 on failure: "abc" gives 0, "7" gives 7.
        _ = int.TryParse(sortStr, out var sortPosition);
        return sortPosition;
    }
}
