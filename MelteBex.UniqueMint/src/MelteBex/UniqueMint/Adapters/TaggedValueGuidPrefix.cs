using System;
using System.Collections.Generic;

namespace MelteBex.UniqueMint.Adapters;

/// <summary>
/// Fixed GUID prefixes of tagged values that come without a profile tag definition (the SysML requirement's id and text): such a
/// tagged value gets a GUID derived from its prefix and its object, so it keeps the same row across runs.
/// </summary>
public static class TaggedValueGuidPrefix
{
    private static readonly Dictionary<string, string> Prefixes = new(StringComparer.OrdinalIgnoreCase)
    {
        ["SysML1.4::requirement::id"] = "REQID",
        ["SysML1.4::requirement::text"] = "REQTEXT",
    };

    /// <summary>The prefix of a tag name, or null for a tag without one.</summary>
    public static string GetPrefix(string tagName) => tagName != null && Prefixes.TryGetValue(tagName, out var prefix) ? prefix : null;
}
