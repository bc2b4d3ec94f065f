using System.Collections.Generic;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;

namespace MelteBex.DataModels.MyUml.DiagramInterchange;

/// <summary>A diagram (UML type 200): the nodes and edges it shows.</summary>
public interface IMyDiagram : IMyNamedElement
{
    DiagramTypes DiagramType { get; }

    IEnumerable<IMyGraphNode> GraphNodes { get; }

    IEnumerable<IMyGraphEdge> GraphEdges { get; }
}

/// <summary>An element shown on a diagram (UML type 202).</summary>
public interface IMyGraphNode : IMyUmlElement
{
    /// <summary>The shown element (reference group "Represents").</summary>
    IMyUmlElement Element { get; set; }
}

/// <summary>A connector drawn on a diagram (UML type 203).</summary>
public interface IMyGraphEdge : IMyUmlElement
{
    /// <summary>The drawn connector (reference group "Represents").</summary>
    IMyUmlElement Element { get; set; }
}
