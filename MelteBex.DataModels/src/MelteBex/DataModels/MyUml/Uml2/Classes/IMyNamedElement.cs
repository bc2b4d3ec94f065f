using System.Collections.Generic;
using MelteBex.DataModels.MyUml.Uml2.Profiles;

namespace MelteBex.DataModels.MyUml.Uml2.Classes;

/// <summary>
/// An element with a name (property "Name" in namespace "MyUml") and stereotypes.
/// </summary>
public interface IMyNamedElement : IMyUmlElement
{
    string Name { get; set; }

    IEnumerable<IMyStereotype> Stereotypes { get; }

    /// <summary>The tag "EA Specifics 1.0::StereotypeString".</summary>
    string StereotypeString { get; }

    /// <summary>Applies the stereotype with this qualified name, creating its stereotype object when the view has none.</summary>
    void AddStereotype(string qualifiedName);

    void RemoveStereotype(IMyStereotype stereotype);
}

/// <summary>A package, model or project: a container of elements.</summary>
public interface IMyPackage : IMyNamedElement
{
}

/// <summary>A class-like element (class, requirement, actor, use case, …).</summary>
public interface IMyClass : IMyNamedElement, ICommonalities.IConnectable
{
}

/// <summary>An interface.</summary>
public interface IMyInterface : IMyNamedElement, ICommonalities.IConnectable
{
}

/// <summary>A relationship between elements (association, dependency, generalization, …).</summary>
public interface IMyRelationship : ICommonalities.IMyNamedConnectorBase
{
    /// <summary>The elements at the ends: source first, then target.</summary>
    IEnumerable<IMyUmlElement> RelatedElements { get; }
}

/// <summary>A generic connector whose ends are connector-end objects.</summary>
public interface IMyConnector : ICommonalities.IMyNamedConnectorBase
{
}
