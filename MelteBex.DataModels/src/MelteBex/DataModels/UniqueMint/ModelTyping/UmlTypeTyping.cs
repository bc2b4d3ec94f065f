/*
 * Maps an AllUmlTypes value to the MyUml interface its facade object implements, so callers can
 * get the Type for a UML type. NotSet and undefined values give null. Every other defined value
 * goes through the switch groups, and a value listed in no group falls back to IMyNamedElement.
 */
using System;
using MelteBex.DataModels.MyUml.DiagramInterchange;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.MyUml.Uml2.CommonBehaviors;
using MelteBex.DataModels.MyUml.Uml2.Components;
using MelteBex.DataModels.MyUml.Uml2.ICommonalities;

namespace MelteBex.DataModels.UniqueMint.ModelTyping;

/// <summary>
/// Which MyUml interface a facade object of a UML type implements.
/// </summary>
public static class UmlTypeTyping
{
    /// <summary>The facade interface of a UML type, or null for <see cref="AllUmlTypes.NotSet"/> and values outside the enum.</summary>
    public static Type GetMyUmlInterfaceType(this AllUmlTypes umlType)
    {
        // Enum.IsDefined rejects numbers cast to the enum that match no member, which the switch's
        // default arm would otherwise map to IMyNamedElement.
        if (umlType == AllUmlTypes.NotSet || !Enum.IsDefined(typeof(AllUmlTypes), umlType))
        {
            return null;
        }

        // Several types share one interface: Package, Model, Project and Profile all give
        // IMyPackage; Include gives IMyRelationship, and Port gives IMyClass.
        return umlType switch
        {
            AllUmlTypes.Package or AllUmlTypes.Model or AllUmlTypes.Project or AllUmlTypes.Profile => typeof(IMyPackage),
            AllUmlTypes.Interface => typeof(IMyInterface),
            AllUmlTypes.Component => typeof(IMyComponent),
            AllUmlTypes.UmlSignal or AllUmlTypes.Reception => typeof(IMySignal),
            AllUmlTypes.EA_Connector => typeof(IMyConnector),
            AllUmlTypes.Association or AllUmlTypes.Abstraction or AllUmlTypes.Dependency or AllUmlTypes.Realization
                or AllUmlTypes.Generalization or AllUmlTypes.Usage or AllUmlTypes.InterfaceRealization or AllUmlTypes.ControlFlow
                or AllUmlTypes.ObjectFlow or AllUmlTypes.Transition or AllUmlTypes.InformationFlow or AllUmlTypes.Include
                or AllUmlTypes.Extend => typeof(IMyRelationship),
            AllUmlTypes.ConnectorEnd or AllUmlTypes.EA_ConnectorEnd => typeof(IMyConnectorEnd),
            AllUmlTypes.ea_Diagram => typeof(IMyDiagram),
            AllUmlTypes.ea_DiagramObject => typeof(IMyGraphNode),
            AllUmlTypes.ea_DiagramLink => typeof(IMyGraphEdge),
            AllUmlTypes.Class or AllUmlTypes.Actor or AllUmlTypes.UseCase or AllUmlTypes.Requirement or AllUmlTypes.Enumeration
                or AllUmlTypes.DataType or AllUmlTypes.InstanceSpecification or AllUmlTypes.Activity or AllUmlTypes.Action
                or AllUmlTypes.State or AllUmlTypes.StateMachine or AllUmlTypes.Port or AllUmlTypes.Artifact or AllUmlTypes.Node
                or AllUmlTypes.PartProxy => typeof(IMyClass),
            _ => typeof(IMyNamedElement),
        };
    }
}
