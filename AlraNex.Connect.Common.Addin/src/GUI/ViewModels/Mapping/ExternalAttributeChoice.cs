/*
 * An external attribute with a list of integer-keyed values, copied in order at construction; a
 * null sequence makes AddRange throw, and FieldValues stays an editable list.
 */
using System.Collections.Generic;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class ExternalAttributeChoice : ExternalAttribute
{
    private readonly List<ExternalAttributeValue<int>> _fieldValues = new();

    public ExternalAttributeChoice(string key, string name, bool isStandardField, IEnumerable<ExternalAttributeValue<int>> values) : base(key, name, isStandardField)
    {
        this.FieldValues.AddRange(values);
    }

    public List<ExternalAttributeValue<int>> FieldValues
    {
        get => this._fieldValues;
    }
}
