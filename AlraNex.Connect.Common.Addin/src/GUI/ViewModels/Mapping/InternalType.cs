/*
 * Describes an internal type by the label and stereotype shown in the UI and by the XML type and
 * stereotypes it maps to, and can be built straight from a DisplayXmlMapping. All four parts take
 * part in value equality and hashing, the stereotypes in their order. No change notification is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlraNex.Connect.Common.Addin.Contract;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class InternalType : IEquatable<InternalType>
{
    public InternalType(string displayName, string displayStereotype, string xmlType) : this(displayName,
        displayStereotype, xmlType, Array.Empty<string>())
    {
    }

    /// <summary>
    /// Filled once by the constructor and exposed only as IEnumerable&lt;string&gt; through
    /// XmlStereotypes.
    /// </summary>
    private readonly List<string> _xmlStereotypes = new List<string>();

    public InternalType(string displayName, string displayStereotype, string xmlType, IEnumerable<string> stereotypes)
    {
        this.DisplayName = displayName;
        // A null display stereotype becomes empty, so null and empty arguments build equal types;
        // the setter does not apply this.
        this.DisplayStereoType = displayStereotype ?? string.Empty;
        this.XmlType = xmlType;
        // A null stereotype sequence makes AddRange throw ArgumentNullException.
        this._xmlStereotypes.AddRange(stereotypes);
    }

    /// <summary>
    /// UIType becomes DisplayName and UIStereotype the display stereotype.
    /// </summary>
    public InternalType(DisplayXmlMapping displayXmlMapping) : this(displayXmlMapping.UIType,
        displayXmlMapping.UIStereotype, displayXmlMapping.XmlType, displayXmlMapping.XmlStereotypes)
    {
    }

    private string _displayName;
    
    public string DisplayName
    {
        get => this._displayName;
        set => this._displayName = value;
    }

    private string _displayStereoType;
    public string DisplayStereoType
    {
        get => this._displayStereoType;
        set => this._displayStereoType = value;
    }

    private string _xmlType;
    public string XmlType
    {
        get => this._xmlType;
        set => this._xmlType = value;
    }

    public IEnumerable<string> XmlStereotypes
    {
        get => this._xmlStereotypes;
    }

    public override string ToString()
    {
        // For example, DisplayName "Class", XmlType "uml:Class" and stereotypes "A","B" give
        // "Class (uml:Class-A,B)".
        return $"{this.DisplayName} ({this.XmlType}-{string.Join(",", this.XmlStereotypes)})";
    }

    public bool Equals(InternalType other)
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

        return DisplayName == other.DisplayName && 
               DisplayStereoType == other.DisplayStereoType &&
               XmlType == other.XmlType &&
               XmlStereotypes.SequenceEqual(other.XmlStereotypes);
    }

    public override bool Equals(object obj) => this.Equals(obj as InternalType);
    /// <summary>
    /// Goes through the static object.Equals, so null == null is true and a right side that is not
    /// an InternalType compares unequal.
    /// </summary>
    public static bool operator ==(InternalType left, object right) => Equals(left, right as InternalType);
    public static bool operator !=(InternalType left, object right) => !(left == right);

    public override int GetHashCode()
    {
        // Null fields are skipped and each stereotype is folded in order, so reordering
        // stereotypes changes the hash; with nothing set it stays 17.
        int hash = 17;
        if (this.DisplayName != null)
            hash = hash * 31 + this.DisplayName.GetHashCode();
        if (this.DisplayStereoType != null)
            hash = hash * 31 + this.DisplayStereoType.GetHashCode();
        if (this.XmlType != null)
            hash = hash * 31 + this.XmlType.GetHashCode();
        if (this.XmlStereotypes != null)
        {
            foreach (var stereotype in this.XmlStereotypes)
            {
                hash = hash * 31 + stereotype.GetHashCode();
            }
        }

        return hash;
    }
}
