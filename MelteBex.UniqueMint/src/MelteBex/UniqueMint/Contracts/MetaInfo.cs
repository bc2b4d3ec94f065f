using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>
/// Read access to the info tags of an object: data about the object (UML type, source table, sort keys, …), not model data.
/// </summary>
public interface IReadOnlyMetaInfo
{
    /// <summary>The value of an info tag, or null when the object has none of that key.</summary>
    string GetInfoTag(string key);

    IEnumerable<string> Keys { get; }
}

/// <summary>
/// An immutable set of info tags; keys compare ordinally.
/// </summary>
public sealed class MetaInfo : IReadOnlyMetaInfo, IEquatable<MetaInfo>
{
    public static readonly MetaInfo Empty = new MetaInfo(ImmutableSortedDictionary.Create<string, string>(StringComparer.Ordinal));

    private readonly ImmutableSortedDictionary<string, string> _tags;

    internal MetaInfo(ImmutableSortedDictionary<string, string> tags)
    {
        _tags = tags;
    }

    public IEnumerable<string> Keys => _tags.Keys;

    public string GetInfoTag(string key) => key != null && _tags.TryGetValue(key, out var value) ? value : null;

    /// <summary>A copy with the tag set (a null value removes it).</summary>
    public MetaInfo WithMetaTag(string key, string value) => new MetaInfo(value == null ? _tags.Remove(key) : _tags.SetItem(key, value));

    public MetaInfoBuilder ToBuilder() => new MetaInfoBuilder(this);

    internal ImmutableSortedDictionary<string, string> Tags => _tags;

    public bool Equals(MetaInfo other) => other is not null && (ReferenceEquals(_tags, other._tags) || _tags.Count == other._tags.Count && _tags.All(t => other._tags.TryGetValue(t.Key, out var v) && v == t.Value));

    public override bool Equals(object obj) => obj is MetaInfo other && Equals(other);

    public override int GetHashCode() => _tags.Aggregate(_tags.Count, (h, t) => unchecked(h * 31 + StringComparer.Ordinal.GetHashCode(t.Key)));

    public override string ToString() => string.Join("; ", _tags.Select(t => t.Key + "=" + t.Value));
}

/// <summary>
/// Mutable info tags while an object is being built.
/// </summary>
public sealed class MetaInfoBuilder : IReadOnlyMetaInfo
{
    private ImmutableSortedDictionary<string, string>.Builder _tags;

    public MetaInfoBuilder()
        : this(MetaInfo.Empty)
    {
    }

    public MetaInfoBuilder(MetaInfo metaInfo)
    {
        _tags = (metaInfo ?? MetaInfo.Empty).Tags.ToBuilder();
    }

    public IEnumerable<string> Keys => _tags.Keys;

    public string GetInfoTag(string key) => key != null && _tags.TryGetValue(key, out var value) ? value : null;

    /// <summary>Sets a tag; a null value removes it.</summary>
    public MetaInfoBuilder AddOrUpdateInfoTag(string key, string value)
    {
        if (value == null)
        {
            _tags.Remove(key);
        }
        else
        {
            _tags[key] = value;
        }

        return this;
    }

    public MetaInfo ToMetaInfo() => new MetaInfo(_tags.ToImmutable());

    public override string ToString() => ToMetaInfo().ToString();
}
