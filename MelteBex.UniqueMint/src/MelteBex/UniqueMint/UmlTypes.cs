using MelteBex.DataModels.MyUml.Uml2;

namespace MelteBex.UniqueMint;

/// <summary>
/// UML types often compared with the type of an object.
/// </summary>
public static class UmlTypes
{
    /// <summary>
    /// The type of the write tasks the wrappers count as diagram changes (Changes.Diagrams), whose images an export
    /// extracts: EA's diagram.
    /// </summary>
    public const AllUmlTypes Interface = AllUmlTypes.ea_Diagram;
}
