/*
 * An external type optionally narrowed by filter items; when filters exist they replace the name
 * as display text, and they take part in equality and hashing in their list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class ExternalType : ExternalItem, IEquatable<ExternalItem>
{
    public ExternalType(String key, String name) : base(key, name)
    {
    }

    public ExternalType(string name) : base(name)
    {
        
    }

    public ExternalType(String key, String name, IEnumerable<ExternalItem> additionalFilter) : base(key, name)
    {
        this.AdditionalFilters.AddRange(additionalFilter);
    }

    private readonly List<ExternalItem> _additionalFilters = new();

    public List<ExternalItem> AdditionalFilters
    {
        get => this._additionalFilters;
    }

    public override string DisplayName
    {
        // Filter display names are joined with ";", so filters named "A" and "B" give "A;B" and
        // the type's own Name is not shown.
        get => !this.AdditionalFilters.Any() ? this.Name ?? "" : string.Join(";", this.AdditionalFilters.Select(x => x.DisplayName)) ?? "";
    }

    public bool Equals(ExternalType other)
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

        // SequenceEqual is order-sensitive: the same filters in another order make two types
        // unequal.
        return Name == other.Name &&
               Key == other.Key &&
               AdditionalFilters.SequenceEqual(other.AdditionalFilters);
    }

    public override bool Equals(Object obj) => this.Equals(obj as ExternalType);

    /// <summary>
    /// Because the class lists IEquatable&lt;ExternalItem&gt; again, interface calls map here, so a
    /// plain ExternalItem with the same Name and Key compares unequal to an ExternalType.
    /// </summary>
    public new bool Equals(ExternalItem other) => this.Equals(other as ExternalType);

    public override int GetHashCode()
    {
        int hash = 17;
        if (this.Name != null)
            hash = hash * 31 + this.Name.GetHashCode();
        if (this.Key != null)
            hash = hash * 31 + this.Key.GetHashCode();
        if (this.AdditionalFilters.Any())
        {
            foreach (var filter in this.AdditionalFilters)
            {
                hash = hash * 31 + filter.GetHashCode();
            }
        }
        return hash;
    }

    public ExternalType Copy()
    {
        // The copy gets its own list but holds the same filter instances, so editing a filter
        // object shows in both.
        var copy = new ExternalType(this.Key, this.Name);
        copy.AdditionalFilters.AddRange(this.AdditionalFilters);
        return copy;
    }
}
