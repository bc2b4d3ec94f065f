using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;

namespace MelteBex.UniqueMint.Tools;

/// <summary>
/// Compares objects of two views field by field.
/// </summary>
public static class DiffGenerator
{
    /// <summary>
    /// The objects among <paramref name="identifiers"/> that differ between the views, in the properties and tags the filters let
    /// through (and, when given, the outgoing references and info tags). An object missing from one view differs.
    /// </summary>
    public static DiffResult Compare(ISet<Identifier> identifiers, IModelView first, IModelView second,
        Func<IntermediateProperty, bool> propertyFilter, Func<IIntermediateTag, bool> tagFilter,
        Func<IntermediateReference, bool> referenceFilter, Func<string, bool> infoTagFilter)
    {
        var result = new DiffResult();
        foreach (var id in identifiers)
        {
            var a = first.GetObject(id);
            var b = second.GetObject(id);
            var entry = new DiffEntry(id, a, b);
            if (a == null || b == null)
            {
                result.Entries[id] = entry;
                continue;
            }

            if (propertyFilter != null)
            {
                var pa = a.PropertyBag.Where(propertyFilter).ToList();
                var pb = b.PropertyBag.Where(propertyFilter).ToList();
                entry.Properties.AddRange(pa.Except(pb).Select(p => p.Namespace + ":" + p.Name).Union(pb.Except(pa).Select(p => p.Namespace + ":" + p.Name)));
            }

            if (tagFilter != null)
            {
                var ta = a.Tags.Where(tagFilter).Select(t => (t.Name, t.Value)).ToList();
                var tb = b.Tags.Where(tagFilter).Select(t => (t.Name, t.Value)).ToList();
                entry.Tags.AddRange(ta.Except(tb).Select(t => t.Name).Union(tb.Except(ta).Select(t => t.Name)));
            }

            if (referenceFilter != null)
            {
                var ra = first.GetOutReferences(id, null).Where(referenceFilter).ToList();
                var rb = second.GetOutReferences(id, null).Where(referenceFilter).ToList();
                entry.References.AddRange(ra.Except(rb).Union(rb.Except(ra)));
            }

            if (infoTagFilter != null)
            {
                entry.InfoTags.AddRange(a.MetaInfo.Keys.Union(b.MetaInfo.Keys).Where(infoTagFilter)
                    .Where(k => a.MetaInfo.GetInfoTag(k) != b.MetaInfo.GetInfoTag(k)));
            }

            if (entry.Properties.Count + entry.Tags.Count + entry.References.Count + entry.InfoTags.Count > 0)
            {
                result.Entries[id] = entry;
            }
        }

        return result;
    }
}

/// <summary>The differing objects by identifier.</summary>
public sealed class DiffResult
{
    public Dictionary<Identifier, DiffEntry> Entries { get; } = new();
}

/// <summary>What differs for one object: names of properties ("namespace:name"), tags and info tags, and the references.</summary>
public sealed class DiffEntry
{
    public DiffEntry(Identifier identifier, IIntermediateObject first, IIntermediateObject second)
    {
        Identifier = identifier;
        First = first;
        Second = second;
    }

    public Identifier Identifier { get; }

    public IIntermediateObject First { get; }

    public IIntermediateObject Second { get; }

    public List<string> Properties { get; } = new();

    public List<string> Tags { get; } = new();

    public List<IntermediateReference> References { get; } = new();

    public List<string> InfoTags { get; } = new();
}
