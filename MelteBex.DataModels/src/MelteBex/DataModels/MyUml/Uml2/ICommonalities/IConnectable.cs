using System.Collections.Generic;
using MelteBex.DataModels.MyUml.Uml2.Classes;

namespace MelteBex.DataModels.MyUml.Uml2.ICommonalities;

/// <summary>An element connectors can start from.</summary>
public interface IConnectable : IMyUmlElement
{
    /// <summary>The connectors whose source is this element.</summary>
    IEnumerable<IMyUmlElement> Outgoings { get; }
}

/// <summary>Marks connections (connectors, associations, dependencies, …) among an element's owned elements.</summary>
public interface IConnection : IMyUmlElement
{
}

/// <summary>A named connection with its two ends.</summary>
public interface IMyNamedConnectorBase : IMyNamedElement, IConnection
{
    /// <summary>The source end, then the target end.</summary>
    IEnumerable<IMyConnectorEnd> OwnedEnds { get; }
}

/// <summary>One end of a connection.</summary>
public interface IMyConnectorEnd : IMyUmlElement
{
    /// <summary>The element at this end.</summary>
    IMyUmlElement ConnectedElement { get; }
}
