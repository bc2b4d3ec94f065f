/*
 * An external item that also records whether it is a standard field; the name-only constructor
 * reuses the name as key and leaves that flag false.
 */
namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class ExternalAttribute : ExternalItem
{
    private bool _isStandardField;

    public ExternalAttribute(string name) : base(name)
    {
        
    }
    public ExternalAttribute(string key, string name, bool isStandardField) : base(key, name)
    {
        IsStandardField = isStandardField;
    }

    public bool IsStandardField
    {
        get => this._isStandardField;
        set => this._isStandardField = value;
    }
}
