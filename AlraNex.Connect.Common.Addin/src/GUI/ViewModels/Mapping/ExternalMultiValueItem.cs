/*
 * Shows several chosen values of one external attribute as a single item: Key comes from the
 * attribute, Name is the text ExternalPropertyItem.FormatMultiValue builds from the operation and
 * values, and DisplayName puts the attribute's name in front of it.
 */
using System.Collections.Generic;
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels.Mapping;

public class ExternalMultiValueItem : ExternalItem
{
    private readonly List<string> _values;
    private ExternalAttribute _externalAttribute;
    private ExternalPropertyItem.MultiValueOperation _operation;

    public ExternalMultiValueItem(ExternalAttribute externalAttribute, ExternalPropertyItem.MultiValueOperation valueOperation,
        IEnumerable<string> names) : base(externalAttribute.Key, ExternalPropertyItem.FormatMultiValue(valueOperation, names))
    {
        this._externalAttribute = externalAttribute;
        this._values = new List<string>();
        this._values.AddRange(names);
        this.Operation = valueOperation;
    }

    public List<string> Values
    {
        get => this._values;
    }

    public ExternalPropertyItem.MultiValueOperation Operation
    {
        get => this._operation;
        set => SetProperty(ref this._operation, value);
    }

    /// <summary>
    /// Changing Values or Operation leaves Name stale until this runs; it rebuilds Name and raises
    /// the DisplayName notification itself, because the Name setter raises none.
    /// </summary>
    public void UpdateDisplayName()
    {
        this.Name = ExternalPropertyItem.FormatMultiValue(this.Operation, this._values);
        this.UpdatePropertyChanged("DisplayName");
    }

    public override string DisplayName
    {
        get => this._externalAttribute.Name + this.Name;
    }
}
