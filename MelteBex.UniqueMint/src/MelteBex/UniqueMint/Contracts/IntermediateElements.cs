using System;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>
/// What a reader yields: objects and the references between them.
/// </summary>
public interface IIntermediateElement
{
}

/// <summary>
/// A property of an object: name, namespace ("MyUml", "MyUmlExt", a mapping namespace, …) and value. Equal when all three are.
/// </summary>
public sealed class IntermediateProperty : IEquatable<IntermediateProperty>
{
    /// <summary>Returned by lookups that find nothing; compare by reference.</summary>
    public static readonly IntermediateProperty Empty = new IntermediateProperty(string.Empty, string.Empty, null);

    private IntermediateProperty(string name, string @namespace, string value)
    {
        Name = name;
        Namespace = @namespace;
        Value = value;
    }

    public string Name { get; }

    public string Namespace { get; }

    public string Value { get; }

    public static IntermediateProperty Create(string name, string @namespace, string value)
        => new IntermediateProperty(name ?? throw new ArgumentNullException(nameof(name)), @namespace ?? string.Empty, value);

    public bool Equals(IntermediateProperty other)
        => other is not null && Name == other.Name && Namespace == other.Namespace && Value == other.Value;

    public override bool Equals(object obj) => obj is IntermediateProperty other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Name, Namespace, Value);

    public override string ToString() => $"{Namespace}:{Name}={Value}";
}

/// <summary>
/// A tagged value. Names are qualified as "Profile::…::Simple" (e.g. "EA Specifics 1.0::Pos").
/// </summary>
public interface IIntermediateTag
{
    string Name { get; }

    string Value { get; }

    /// <summary>The part after the last "::".</summary>
    string SimpleName { get; }

    /// <summary>The part before the first "::", or "" for an unqualified name.</summary>
    string ProfileName { get; }
}

/// <summary>
/// A tagged value with name and value; equal when both are.
/// </summary>
public class IntermediateTag : IIntermediateTag, IEquatable<IntermediateTag>
{
    /// <summary>What a lookup of a missing tag returns: name and value are null.</summary>
    public static readonly IIntermediateTag Missing = new IntermediateTag(null, null);

    protected IntermediateTag(string name, string value)
    {
        Name = name;
        Value = value;
    }

    public string Name { get; }

    public string Value { get; }

    public string SimpleName
    {
        get
        {
            var index = Name?.LastIndexOf("::", StringComparison.Ordinal) ?? -1;
            return index < 0 ? Name : Name.Substring(index + 2);
        }
    }

    public string ProfileName
    {
        get
        {
            var index = Name?.IndexOf("::", StringComparison.Ordinal) ?? -1;
            return index < 0 ? string.Empty : Name.Substring(0, index);
        }
    }

    public static IIntermediateTag Create(string name, string value) => new IntermediateTag(name ?? throw new ArgumentNullException(nameof(name)), value);

    public virtual bool Equals(IntermediateTag other) => other is not null && other.GetType() == GetType() && Name == other.Name && Value == other.Value;

    public override bool Equals(object obj) => obj is IntermediateTag other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Name, Value);

    public override string ToString() => $"{Name}={Value}";
}

/// <summary>
/// A tagged value as a row of the tool's tagged-value tables: it carries its own GUID, the base class, notes and whether the value
/// may be truncated.
/// </summary>
public sealed class IntermediateTagExt : IntermediateTag
{
    private IntermediateTagExt(string name, string value, string guid, string baseClass, string notes, bool noTruncate)
        : base(name, value)
    {
        Guid = guid;
        BaseClass = baseClass;
        Notes = notes;
        NoTruncate = noTruncate;
    }

    public string Guid { get; }

    public string BaseClass { get; }

    public string Notes { get; }

    public bool NoTruncate { get; }

    public static IntermediateTagExt Create(string name, string value, string guid, string baseClass, string notes, bool noTruncate)
        => new IntermediateTagExt(name ?? throw new ArgumentNullException(nameof(name)), value, guid, baseClass, notes, noTruncate);

    public override bool Equals(IntermediateTag other)
        => base.Equals(other) && other is IntermediateTagExt ext && Guid == ext.Guid && BaseClass == ext.BaseClass && Notes == ext.Notes && NoTruncate == ext.NoTruncate;

    public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), Guid);
}

/// <summary>
/// A directed reference of a group ("Owner", "Stereotype", "Source", "Target", …) from one object to another; equal when source,
/// target and group are.
/// </summary>
public sealed class IntermediateReference : IIntermediateElement, IEquatable<IntermediateReference>
{
    public IntermediateReference(Identifier source, Identifier target, string groupName)
    {
        Source = source ?? throw new ArgumentNullException(nameof(source));
        Target = target;
        GroupName = groupName ?? throw new ArgumentNullException(nameof(groupName));
    }

    public Identifier Source { get; }

    public Identifier Target { get; }

    public string GroupName { get; }

    public bool Equals(IntermediateReference other)
        => other is not null && Source == other.Source && Target == other.Target && GroupName == other.GroupName;

    public override bool Equals(object obj) => obj is IntermediateReference other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Source, Target, GroupName);

    public override string ToString() => $"{Source} -{GroupName}-> {Target}";
}
