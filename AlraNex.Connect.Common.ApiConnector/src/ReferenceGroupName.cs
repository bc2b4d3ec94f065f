using System;
using System.IO.Compression;

namespace AlraNex.Connect.Common.ApiConnector;

public class ReferenceGroupName
{
    private const string RemovePrefix = "REMOVE-";
    private const string ReversedPostfix = "(R)";

    /// <summary>
    /// The group of the reference from an element to its owner.
    /// </summary>
    public static readonly string Owner = "Owner";

    public string LinkPrefix { get; set; }

    /// <summary>
    /// Field name on the linked object (eg: memberType for the StereotypeGroup).
    /// If null, the ObjectType or referenced objectId is used
    /// </summary>
    public string LinkField { get; set; }

    /// <summary>
    /// If reversed, the source is the specified object/guid and the target is this object (inheritance, navigations, ...)
    /// </summary>
    public bool IsReversed { get; set; }

    /// <summary>
    /// If true, the link is removed. To remove matching links, prefix "REMOVE-" is added.
    /// IsRemove overrules IsLinkReference
    /// </summary>
    public bool IsRemove { get; set; }

    /// <summary>
    /// If true, the link is treated as a LinkReference eg. "UC_1.0.15". If false a simple GUID reference is assumed.
    /// The concated GroupName and Guid-Param eg. "UCAssigned_EAGuid_6bc950a9-fa01-af10-4444-45953c84ffa0" if the GroupName is "UCAssigned", and the Guid-Param is "6bc950a9-fa01-af10-4444-45953c84ffa0"
    /// </summary>
    public bool IsLinkReference { get; set; } = true;

    public ReferenceGroupName(string linkPrefix, string linkField, bool isReversed)
    {
        LinkPrefix = linkPrefix;
        LinkField = linkField;
        IsReversed = isReversed;
    }

    /// <summary>
    /// Deserializes the linkPrefix and linkField from an existing group name
    /// </summary>
    public ReferenceGroupName(string linkPrefix, string formattedName)
    {
        // Parsing assumes the layout Format writes: optional "REMOVE-", optional LinkPrefix,
        // LinkField, optional "(R)". A name that is too short for the detected parts throws in
        // Substring.
        LinkPrefix = linkPrefix;
        IsRemove = IsRemoveLink(formattedName);
        // The prefix is checked right after any "REMOVE-", so a prefix found there still counts. A LinkField
        // that merely contains the prefix is not taken as a link reference.
        IsLinkReference = formattedName.Substring(IsRemove ? RemovePrefix.Length : 0).StartsWith(linkPrefix, StringComparison.Ordinal);
        IsReversed = formattedName.EndsWith(ReversedPostfix);

        var prefixLength =
            (IsRemove ? RemovePrefix.Length : 0)
            + (IsLinkReference ? linkPrefix.Length : 0);

        // Example: prefix "UC", name "REMOVE-UCAssigned(R)" gives prefixLength 9 and LinkField
        // "Assigned" (20 - 3 - 9 = 8 chars).
        LinkField = IsReversed
            ? formattedName.Substring(prefixLength, formattedName.Length - ReversedPostfix.Length - prefixLength)
            : formattedName.Substring(prefixLength);
    }

    /// <summary>
    /// Add "REMOVE-" to the front, append "(R)" at the end (in case of the IsReversed flag)
    /// </summary>
    public string Format()
    {
        // Round-trips with the parsing constructor for the same LinkPrefix; the part order here
        // must match the order that constructor strips.
        return (IsRemove ? RemovePrefix : "") + (IsLinkReference ? LinkPrefix : "") + LinkField + (IsReversed ? ReversedPostfix : "");
    }

    /// <summary>
    /// Prepends the marker without checking for an existing one, so calling it twice yields
    /// "REMOVE-REMOVE-...".
    /// </summary>
    public static string MakeRemoveLink(string formattedName)
    {
        return RemovePrefix + formattedName;
    }

    public static bool IsRemoveLink (string formattedName)
    {
        return formattedName.StartsWith(RemovePrefix);
    }
}
