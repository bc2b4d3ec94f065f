using MelteBex.DataModels.MyUml.Uml2;

namespace MelteBex.UniqueMint;

/// <summary>
/// UML types often compared with the type of an object.
/// </summary>
public static class UmlTypes
{
    public const AllUmlTypes Interface = AllUmlTypes.Interface;
}
