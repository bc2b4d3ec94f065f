/*
 * One row of a type mapping between an internal and an external type, with an optional stereotype,
 * a type it is visible on, and its property mappings. The setters raise notifications for
 * dependent computed properties, so bound views refresh HasErrors and the stereotype text.
 * HasErrors and Validate treat an entry as faulty unless both types are chosen and no property
 * entry has errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class MappingEntry : ValidationEntry, IValidateEntry
{
    private readonly List<PropertyEntry> _properties;

    public MappingEntry(MappingSection mappingSection)
    {
        this._section = mappingSection;
        this._properties = new List<PropertyEntry>();
    }

    private InternalType _selectedInternalType;
    public InternalType SelectedInternalType
    {
        get => this._selectedInternalType;
        set
        {
            // SetProperty returns true only for a changed value, so dependent notifications fire
            // only then; DisplayStereotype is raised because it reads the internal type's
            // stereotypes first.
            if (SetProperty(ref this._selectedInternalType, value))
            {
                this.UpdatePropertyChanged(nameof(HasErrors));
                this.UpdatePropertyChanged(nameof(IsStereotypeEmpty));
                this.UpdatePropertyChanged(nameof(DisplayStereotype));
            }
        }
    }

    private ExternalType _selectedExternalType;
    public ExternalType SelectedExternalType
    {
        get => this._selectedExternalType;
        set
        {
            if (SetProperty(ref this._selectedExternalType, value))
            {
                this.UpdatePropertyChanged(nameof(HasErrors));
            }
        }
    }

    private string _stereoType;
    public string StereoType
    {
        get => this._stereoType;
        set
        {
            if (SetProperty(ref this._stereoType, value))
            {
                this.UpdatePropertyChanged(nameof(IsStereotypeEmpty));
                this.UpdatePropertyChanged(nameof(DisplayStereotype));
            }
        }
    }

    public string DisplayStereotype
    {
        get
        {
            // Precedence: a selected internal type with any non-empty XML stereotype wins and its
            // whole stereotype list is joined with ", "; otherwise a non-empty StereoType;
            // otherwise the Section-dependent placeholder.
            if (this.SelectedInternalType?.XmlStereotypes?.Where(x => !string.IsNullOrEmpty(x))?.Any() == true)
            {
                return String.Join(", ", this.SelectedInternalType?.XmlStereotypes);
            }

            if (!this.IsStereotypeEmpty)
            {
                return _stereoType;
            }

            return this.WithoutStereoType();
        }
    }

    public bool IsStereotypeEmpty
    {
        // Only the empty string counts; a null StereoType is not empty, so DisplayStereotype
        // returns that null.
        get { return this._stereoType == ""; }
    }

    private ExternalType _visibleOnType;

    public ExternalType VisibleOnType
    {
        get => this._visibleOnType;
        set
        {
            if (SetProperty(ref this._visibleOnType, value))
            {
                this.UpdatePropertyChanged(nameof(HasErrors));
            }
        }
    }

    private MappingSection _section;

    public MappingSection Section
    {
        get => this._section;
        set => SetProperty(ref this._section, value);
    }

    public List<PropertyEntry> Properties
    {
        get => this._properties;
    }

    public override bool Equals(object obj)
    {
        return obj is MappingEntry entry && this.Equals(entry);
    }

    public bool Equals(MappingEntry other)
    {
        if (other is null)
        {
            return false;
        }

        // Compares both types, the stereotype, VisibleOnType and the property entries in order;
        // Section is not compared.
        return Equals(SelectedInternalType, other.SelectedInternalType) &&
               Equals(SelectedExternalType, other.SelectedExternalType) &&
               StereoType == other.StereoType &&
               this._properties.SequenceEqual(other.Properties) &&
               Equals(VisibleOnType, other.VisibleOnType);
    }

    public override int GetHashCode()
    {
        // Properties contributes only its count, so equal entries with different lists hash alike.
        return HashCode.Combine(SelectedInternalType, SelectedExternalType, this.StereoType, this.VisibleOnType,
            this.Properties.Count);
    }

    public override string ToString()
    {
        return
            $"codebeamer Type: '{SelectedExternalType}', UML Type: '{SelectedInternalType}', Stereotype: '{StereoType}', VisibleOnType: '{VisibleOnType}'";
    }

    public override bool HasErrors
    {
        get
        {
            // For example, both types set and one property entry in error gives true; both set
            // with no property entries gives false.
            if (this.SelectedInternalType != null && this.SelectedExternalType != null)
            {
                return this.Properties.Any(x => x.HasErrors);
            }

            return true;
        }
    }

    public override void Validate()
    {
        base.Validate();

        string error = string.Empty;

        // The message is built only when HasErrors is true; otherwise this method leaves
        // ErrorDescription as it was after base.Validate.
        if (this.HasErrors)
        {
            if (this.SelectedInternalType == null)
            {
                // For example, internal type set, external type null and no property errors
                // produce "External type not set".
                error += "Internal type not set";
            }

            if (this.SelectedExternalType == null)
            {
                error += "External type not set";
            }

            if (this.Properties.Any(x => x.HasErrors))
            {
                error += "Properties have errors";
            }

            this.ErrorDescription = error;
        }
    }

    private string WithoutStereoType()
    {
        // A TypeMap section calls the missing part an extended type; any other section uses the
        // stereotype wording.
        if (Section == MappingSection.TypeMap)
        {
            return "(Without Extended Type)";
        }
        else
        {
            return "(Without Stereotype)";
        }
    }
}
