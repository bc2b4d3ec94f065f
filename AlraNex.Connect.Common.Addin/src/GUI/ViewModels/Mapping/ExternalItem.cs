/*
 * A named, keyed item from the external system shown in mapping lists; equality and hashing both
 * use Name and Key, so two separate instances with the same pair count as one in sets and
 * dictionary lookups.
 */
using System;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class ExternalItem : ViewModelBase, IEquatable<ExternalItem>
{
    public ExternalItem(string key, string name)
    {
        this.Name = name;
        this.Key = key;
    }

    /// <summary>
    /// The name also serves as the key, so new ExternalItem("Bug") gets Key "Bug".
    /// </summary>
    public ExternalItem(String name) : this(name, name)
    {
    }

    private string _name;


    public string Name
    {
        get { return this._name; }
        set { this._name = value; }
    }

    private string _key;

    /// <summary>
    /// Key for codebeamer Object (e.g. Allowed Item Types)
    /// </summary>
    public string Key
    {
        get => this._key;
        set => this._key = value;
    }

    public virtual string DisplayName
    {
        get => this.Name;
    }

    public override string ToString()
    {
        return this.Name ?? "";
    }

    public bool Equals(ExternalItem other)
    {
        if (other is null)
        {
            return false;
        }

        // Optimization for a common success case.
        if (ReferenceEquals(other, this))
        {
            return true;
        }

        // Both comparisons are ordinal string ==; a null Name matches only a null Name.
        return Name == other.Name &&
               Key == other.Key;
    }

    public override bool Equals(Object obj) => this.Equals(obj as ExternalItem);

    /// <summary>
    /// The static object.Equals falls through to the virtual Equals(object), so a derived override
    /// such as ExternalType's is used when left is that type; null == null is true.
    /// </summary>
    public static bool operator ==(ExternalItem left, Object right) => Equals(left, right as ExternalItem);

    public static bool operator !=(ExternalItem left, Object right) => !(left == right);

    public override int GetHashCode()
    {
        // A null field is skipped, so an item with both Name and Key null hashes to 17; the
        // multiplication wraps on overflow in an unchecked context.
        int hash = 17;
        if (this.Name != null)
            hash = hash * 31 + this.Name.GetHashCode();
        if (this.Key != null)
            hash = hash * 31 + this.Key.GetHashCode();
        return hash;
    }
}
