using System;

namespace MelteBex.DataModels.UniqueMint.MetaData;

/// <summary>
/// The identity of a model element: a GUID-like string such as "{…}". Two identifiers are equal when their ids match
/// ignoring case, as the repository treats GUIDs; they order the same way.
/// </summary>
public sealed class Identifier : IEquatable<Identifier>, IComparable<Identifier>, IComparable
{
    /// <summary>The identifier of nothing: a cleared reference points at it.</summary>
    public static readonly Identifier Empty = new Identifier(string.Empty);

    public Identifier(string id)
    {
        Id = id ?? throw new ArgumentNullException(nameof(id));
    }

    public string Id { get; }

    public static Identifier Create(string id) => new Identifier(id);

    public static implicit operator Identifier(string id) => id == null ? null : new Identifier(id);

    public static explicit operator string(Identifier identifier) => identifier?.Id;

    public bool Equals(Identifier other) => other is not null && string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);

    public override bool Equals(object obj) => obj is Identifier other && Equals(other);

    public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Id);

    public int CompareTo(Identifier other) => other is null ? 1 : string.Compare(Id, other.Id, StringComparison.OrdinalIgnoreCase);

    public int CompareTo(object obj) => CompareTo(obj as Identifier);

    public static bool operator ==(Identifier left, Identifier right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(Identifier left, Identifier right) => !(left == right);

    public override string ToString() => Id;
}
