/*
 * A mutable pair of an identifier of type T and its text value, with no change notification.
 */
namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class ExternalAttributeValue<T>
{
    private T _id;
    private string _value;
        
    public T Id
    {
        get => this._id;
        set => this._id = value;
    }

    public string Value
    {
        get => this._value;
        set => this._value = value;
    }
}
