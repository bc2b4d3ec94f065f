namespace MelteBex.DataModels.MyUml.Constants;

/// <summary>
/// Reference groups from an element to its value specifications (multiplicity bounds, default value); the member name is the
/// group name.
/// </summary>
public enum MyUmlReference
{
    LowerValue,
    UpperValue,
    DefaultValue,
}
