using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>
/// Read access to an object of the intermediate model.
/// </summary>
public interface IReadOnlyIntermediateObject
{
    Identifier Identifier { get; }

    IReadOnlyMetaInfo MetaInfo { get; }

    IEnumerable<IIntermediateTag> Tags { get; }

    IEnumerable<IntermediateProperty> PropertyBag { get; }

    /// <summary>The value of the first tag of that name, or <paramref name="defaultValue"/>.</summary>
    string GetTagValue(string name, string defaultValue);

    /// <summary>The value of the property, or <paramref name="defaultValue"/> when the object has no such property.</summary>
    string GetPropertyValue(string name, string @namespace, string defaultValue = null);
}

/// <summary>
/// An immutable object of the intermediate model. Every modifier returns a new object, which callers put into a view.
/// </summary>
public interface IIntermediateObject : IReadOnlyIntermediateObject, IIntermediateElement
{
    new MetaInfo MetaInfo { get; }

    /// <summary>The first tag of that name; a missing tag comes back with a null name and value.</summary>
    IIntermediateTag GetTag(string name);

    /// <summary>The property, or <see cref="IntermediateProperty.Empty"/>.</summary>
    IntermediateProperty GetProperty(string name, string @namespace);

    IntermediateObjectBuilder ToBuilder();

    IIntermediateObject AddOrUpdateTag(string name, string value);

    IIntermediateObject AddOrUpdateProperty(string name, string @namespace, string value);

    IIntermediateObject DeleteTags(string name);

    IIntermediateObject WithMetaTag(string name, string value);
}

/// <summary>
/// An object of the intermediate model: identifier, info tags, properties and tagged values. Two objects are equal when all of
/// these are (tags in order).
/// </summary>
public sealed class IntermediateObject : IIntermediateObject, IEquatable<IntermediateObject>
{
    private readonly ImmutableArray<IntermediateProperty> _properties;
    private readonly ImmutableArray<IIntermediateTag> _tags;

    public IntermediateObject(MetaInfo metaInfo, Identifier identifier, IntermediateProperty[] properties, IIntermediateTag[] tags)
        : this(metaInfo, identifier, (IEnumerable<IntermediateProperty>)properties, tags)
    {
    }

    internal IntermediateObject(MetaInfo metaInfo, Identifier identifier, IEnumerable<IntermediateProperty> properties, IEnumerable<IIntermediateTag> tags)
    {
        Identifier = identifier ?? throw new ArgumentNullException(nameof(identifier));
        MetaInfo = metaInfo ?? MetaInfo.Empty;
        // One property per name and namespace: a later one replaces an earlier one.
        var byKey = new List<IntermediateProperty>();
        foreach (var property in properties ?? Enumerable.Empty<IntermediateProperty>())
        {
            var index = byKey.FindIndex(p => p.Name == property.Name && p.Namespace == property.Namespace);
            if (index >= 0)
            {
                byKey[index] = property;
            }
            else
            {
                byKey.Add(property);
            }
        }

        _properties = byKey.ToImmutableArray();
        _tags = (tags ?? Enumerable.Empty<IIntermediateTag>()).ToImmutableArray();
    }

    public Identifier Identifier { get; }

    public MetaInfo MetaInfo { get; }

    IReadOnlyMetaInfo IReadOnlyIntermediateObject.MetaInfo => MetaInfo;

    public IEnumerable<IntermediateProperty> PropertyBag => _properties;

    public IEnumerable<IIntermediateTag> Tags => _tags;

    public string GetTagValue(string name, string defaultValue) => _tags.FirstOrDefault(t => t.Name == name)?.Value ?? defaultValue;

    public string GetPropertyValue(string name, string @namespace, string defaultValue = null)
    {
        var property = GetProperty(name, @namespace);
        return ReferenceEquals(property, IntermediateProperty.Empty) ? defaultValue : property.Value ?? defaultValue;
    }

    public IIntermediateTag GetTag(string name) => _tags.FirstOrDefault(t => t.Name == name) ?? IntermediateTag.Missing;

    public IntermediateProperty GetProperty(string name, string @namespace)
        => _properties.FirstOrDefault(p => p.Name == name && p.Namespace == (@namespace ?? string.Empty)) ?? IntermediateProperty.Empty;

    public IntermediateObjectBuilder ToBuilder() => new IntermediateObjectBuilder(MetaInfo.ToBuilder(), Identifier, _properties, _tags);

    public IIntermediateObject AddOrUpdateTag(string name, string value) => ToBuilder().AddOrUpdateTag(name, value).ToIntermediateObject();

    public IIntermediateObject AddOrUpdateProperty(string name, string @namespace, string value)
        => new IntermediateObject(MetaInfo, Identifier, _properties.Append(IntermediateProperty.Create(name, @namespace, value)), _tags);

    public IIntermediateObject DeleteTags(string name) => new IntermediateObject(MetaInfo, Identifier, _properties, _tags.Where(t => t.Name != name));

    public IIntermediateObject WithMetaTag(string name, string value) => new IntermediateObject(MetaInfo.WithMetaTag(name, value), Identifier, _properties, _tags);

    public bool Equals(IntermediateObject other)
        => other is not null && (ReferenceEquals(this, other)
            || Identifier == other.Identifier && MetaInfo.Equals(other.MetaInfo)
               && _properties.Length == other._properties.Length && !_properties.Except(other._properties).Any()
               && _tags.SequenceEqual(other._tags));

    public override bool Equals(object obj) => obj is IntermediateObject other && Equals(other);

    public override int GetHashCode() => Identifier.GetHashCode();

    public override string ToString() => $"{Identifier} [{MetaInfo}]";
}

/// <summary>
/// Builds an <see cref="IntermediateObject"/> step by step; it can be read like the object it builds.
/// </summary>
public sealed class IntermediateObjectBuilder : IReadOnlyIntermediateObject
{
    private readonly List<IntermediateProperty> _properties;
    private readonly List<IIntermediateTag> _tags;

    public IntermediateObjectBuilder(Identifier identifier)
        : this(new MetaInfoBuilder(), identifier, null, null)
    {
    }

    public IntermediateObjectBuilder(MetaInfoBuilder metaInfo, Identifier identifier, IEnumerable<IntermediateProperty> properties, IEnumerable<IIntermediateTag> tags)
    {
        Identifier = identifier ?? throw new ArgumentNullException(nameof(identifier));
        MetaInfo = metaInfo ?? new MetaInfoBuilder();
        _properties = new List<IntermediateProperty>(properties ?? Enumerable.Empty<IntermediateProperty>());
        _tags = new List<IIntermediateTag>(tags ?? Enumerable.Empty<IIntermediateTag>());
    }

    public Identifier Identifier { get; }

    public MetaInfoBuilder MetaInfo { get; }

    IReadOnlyMetaInfo IReadOnlyIntermediateObject.MetaInfo => MetaInfo;

    public IEnumerable<IntermediateProperty> PropertyBag => _properties;

    public IEnumerable<IIntermediateTag> Tags => _tags;

    public IntermediateObjectBuilder AddOrUpdateProperty(string name, string @namespace, string value)
    {
        var property = IntermediateProperty.Create(name, @namespace, value);
        var index = _properties.FindIndex(p => p.Name == property.Name && p.Namespace == property.Namespace);
        if (index >= 0)
        {
            _properties[index] = property;
        }
        else
        {
            _properties.Add(property);
        }

        return this;
    }

    public string GetPropertyValue(string name, string @namespace, string defaultValue = null)
        => _properties.FirstOrDefault(p => p.Name == name && p.Namespace == (@namespace ?? string.Empty))?.Value ?? defaultValue;

    /// <summary>
    /// Sets the value of the tag of that name (the first one, others of that name are dropped), or appends it. A tagged-value row
    /// keeps its GUID, base class and notes.
    /// </summary>
    public IntermediateObjectBuilder AddOrUpdateTag(string name, string value)
        => AddOrUpdateTag(_tags.FirstOrDefault(t => t.Name == name) is IntermediateTagExt row
            ? IntermediateTagExt.Create(name, value, row.Guid, row.BaseClass, row.Notes, row.NoTruncate)
            : IntermediateTag.Create(name, value));

    /// <summary>Puts the tag in place of the first tag of its name (others of that name are dropped), or appends it.</summary>
    public IntermediateObjectBuilder AddOrUpdateTag(IIntermediateTag tag)
    {
        var index = _tags.FindIndex(t => t.Name == tag.Name);
        if (index >= 0)
        {
            _tags[index] = tag;
            for (var i = _tags.Count - 1; i > index; i--)
            {
                if (_tags[i].Name == tag.Name)
                {
                    _tags.RemoveAt(i);
                }
            }
        }
        else
        {
            _tags.Add(tag);
        }

        return this;
    }

    /// <summary>Appends the tag, even when one of that name exists.</summary>
    public IntermediateObjectBuilder AddTag(IIntermediateTag tag)
    {
        _tags.Add(tag);
        return this;
    }

    public IntermediateObjectBuilder DeleteTags(string name)
    {
        _tags.RemoveAll(t => t.Name == name);
        return this;
    }

    public string GetTagValue(string name, string defaultValue) => _tags.FirstOrDefault(t => t.Name == name)?.Value ?? defaultValue;

    public IIntermediateObject ToIntermediateObject() => new IntermediateObject(MetaInfo.ToMetaInfo(), Identifier, _properties, _tags);
}
