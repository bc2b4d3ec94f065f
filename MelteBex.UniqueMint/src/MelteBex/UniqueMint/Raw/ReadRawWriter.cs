using System;
using System.IO;
using System.Linq;
using MelteBex.UniqueMint.Contracts;

namespace MelteBex.UniqueMint.Raw;

/// <summary>
/// Writes a revision as plain text, the same content always in the same order (objects by identifier; info tags, properties and
/// references sorted; tags in their order), so the text can be compared or hashed.
/// </summary>
public class ReadRawWriter
{
    private readonly Func<IReadOnlyIntermediateObject, bool> _filter;

    /// <summary>With a filter only the objects it accepts are written; null writes all.</summary>
    public ReadRawWriter(Func<IReadOnlyIntermediateObject, bool> filter)
    {
        _filter = filter;
    }

    /// <summary>Writes the revision and flushes the writer.</summary>
    public void Export(IIntermediateRepository repository, ObjectId revision, TextWriter writer)
    {
        var view = repository.GetView(revision);
        foreach (var item in view.CachedElements().OfType<IIntermediateObject>().Where(o => _filter == null || _filter(o)).OrderBy(o => o.Identifier))
        {
            writer.WriteLine("O " + item.Identifier.Id);
            foreach (var key in item.MetaInfo.Keys.OrderBy(k => k, StringComparer.Ordinal))
            {
                writer.WriteLine("  M " + key + "=" + item.MetaInfo.GetInfoTag(key));
            }

            foreach (var property in item.PropertyBag.OrderBy(p => p.Namespace, StringComparer.Ordinal).ThenBy(p => p.Name, StringComparer.Ordinal))
            {
                writer.WriteLine("  P " + property.Namespace + ":" + property.Name + "=" + property.Value);
            }

            foreach (var tag in item.Tags)
            {
                writer.WriteLine("  T " + tag.Name + "=" + tag.Value);
            }

            foreach (var reference in view.GetOutReferences(item.Identifier, null).OrderBy(r => r.GroupName, StringComparer.Ordinal).ThenBy(r => r.Target?.Id, StringComparer.OrdinalIgnoreCase))
            {
                writer.WriteLine("  R " + reference.GroupName + " " + reference.Target);
            }
        }

        writer.Flush();
    }
}
