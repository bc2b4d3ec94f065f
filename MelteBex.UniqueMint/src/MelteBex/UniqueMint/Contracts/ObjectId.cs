using System;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>
/// The id of one revision of a repository's model. Every change of a view yields a new revision; two revisions are diffed for
/// writing.
/// </summary>
public sealed class ObjectId : IEquatable<ObjectId>
{
    internal ObjectId(long value)
    {
        Value = value;
    }

    internal long Value { get; }

    public bool Equals(ObjectId other) => other is not null && Value == other.Value;

    public override bool Equals(object obj) => obj is ObjectId other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public static bool operator ==(ObjectId left, ObjectId right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(ObjectId left, ObjectId right) => !(left == right);

    public override string ToString() => "r" + Value;
}
