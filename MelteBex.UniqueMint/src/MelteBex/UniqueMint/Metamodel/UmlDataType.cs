using MelteBex.DataModels.MyUml.Uml2;

namespace MelteBex.UniqueMint.Metamodel;

/// <summary>
/// Abstract kinds of the UML type hierarchy that concrete <see cref="AllUmlTypes"/> inherit from.
/// </summary>
public enum UmlDataType
{
    Element,
    Relationship,
    /// <summary>Diagrams and what is placed or drawn on them.</summary>
    UmlDiagramReference,
}

public static class UmlDataTypeExtensions
{
    /// <summary>True when the UML type is of the kind or below it.</summary>
    public static bool IsOrInheritsFrom(this AllUmlTypes umlType, UmlDataType dataType) => dataType switch
    {
        UmlDataType.Element => umlType != AllUmlTypes.NotSet,
        UmlDataType.UmlDiagramReference => umlType is AllUmlTypes.ea_Diagram or AllUmlTypes.ea_DiagramObject or AllUmlTypes.ea_DiagramLink,
        UmlDataType.Relationship => umlType is AllUmlTypes.Association or AllUmlTypes.Abstraction or AllUmlTypes.Dependency or AllUmlTypes.Realization
            or AllUmlTypes.Generalization or AllUmlTypes.Usage or AllUmlTypes.InterfaceRealization or AllUmlTypes.ControlFlow or AllUmlTypes.ObjectFlow
            or AllUmlTypes.Transition or AllUmlTypes.InformationFlow or AllUmlTypes.Include or AllUmlTypes.Extend or AllUmlTypes.EA_Connector,
        _ => false,
    };
}
