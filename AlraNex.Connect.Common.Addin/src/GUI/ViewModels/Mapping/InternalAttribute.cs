/*
 * An internal model attribute for the mapping view, identified by its name together with whether
 * it is an editable tagged value; equality and the hash code both use these two fields.
 */
using System;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class InternalAttribute : ViewModelBase
{
    private string _name;
    private Boolean _isEditableTaggedValue;

    public InternalAttribute()
    {
        // The parameterless form starts Name as an empty string rather than null.
        this._name = String.Empty;
    }

    public InternalAttribute(string name)
    {
        this._name = name;
    }

    public InternalAttribute(string name, Boolean isEditableTaggedValue)
    {
        this._name = name;
        this.IsEditableTaggedValue = isEditableTaggedValue;
    }

    public string Name
    {
        get => this._name;
        // SetProperty raises the notification for Name only; DisplayName and IsEditableTaggedValue
        // changes raise none.
        set => SetProperty(ref this._name, value);
    }

    public string DisplayName
    {
        get
        {
            // For example, name "Status" with the flag set shows "Status (Tagged Value)"; with it
            // unset, just "Status".
            if (this.IsEditableTaggedValue == false) return this._name;

            return this._name + " " + EAAttribute.EDITABLE_TAGGEDVALUE_NAME;
        }
    }

    public Boolean IsEditableTaggedValue
    {
        get => this._isEditableTaggedValue;
        set => this._isEditableTaggedValue = value;
    }

    public override Boolean Equals(Object obj)
    {
        return obj is InternalAttribute attrib && this.Equals(attrib);
    }

    public Boolean Equals(InternalAttribute other)
    {
        return other is not null && this.Name == other.Name && this.IsEditableTaggedValue == other.IsEditableTaggedValue;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.Name, this.IsEditableTaggedValue);
    }

    public override string ToString()
    {
        return this.DisplayName ?? "";
    }
}
