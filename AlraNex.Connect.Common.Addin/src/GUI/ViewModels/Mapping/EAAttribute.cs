/*
 * Wraps an attribute name for the mapping view and flags the one special entry named
 * EDITABLE_TAGGEDVALUE_NAME; Name, DisplayName and ToString all return that name.
 */
using System;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class EAAttribute : ViewModelBase
{
    public static readonly string EDITABLE_TAGGEDVALUE_NAME = "(Tagged Value)";

    private string _name;
    private Boolean _isEditableTaggedValue;

    public EAAttribute(string name)
    {
        this._name = name;
        // String == is ordinal and case-sensitive, so only an exact match sets the flag.
        this.IsEditableTaggedValue = name == EDITABLE_TAGGEDVALUE_NAME;
    }

    public Boolean IsEditableTaggedValue
    {
        get => this._isEditableTaggedValue;
        private set => this._isEditableTaggedValue = value;
    }

    public string Name
    {
        get { return this._name; }
    }

    public string DisplayName
    {
        get { return this._name; }
    }

    public override string ToString()
    {
        return this.Name ?? "";
    }
}
