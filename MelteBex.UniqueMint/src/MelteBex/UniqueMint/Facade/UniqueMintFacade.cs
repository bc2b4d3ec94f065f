/*
 * Wraps the intermediate objects of an IModelView in typed facade objects, picking the class by
 * each object's UML type info tag and caching one facade object per identifier. Facade objects
 * keep only their identifier and UML type and read their data from the view on every access, so
 * they always show the view's current state. Every change goes through the owning facade's
 * CheckWritable first and then straight into the view, either as a changed object handed to
 * AddObject or as reference and owner edits. Delete removes the object from the view and drops it
 * from the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.DiagramInterchange;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.MyUml.Uml2.CommonBehaviors;
using MelteBex.DataModels.MyUml.Uml2.Components;
using MelteBex.DataModels.MyUml.Uml2.ICommonalities;
using MelteBex.DataModels.MyUml.Uml2.Profiles;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.MetaData.Facade;
using MelteBex.DataModels.UniqueMint.ModelTyping;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;

namespace MelteBex.UniqueMint.Facade;

/// <summary>
/// The facade: one typed object per identifier (kept while its UML type stays), chosen by the object's UML type.
/// </summary>
internal sealed class UniqueMintFacade : IUniqueMintFacade
{
    /// <summary>
    /// Reference group names: an "Owner" reference points from the owned object to its owner, so
    /// what an object owns is found through its in-references of this group.
    /// </summary>
    internal const string OwnerGroup = "Owner";
    internal const string StereotypeGroup = "Stereotype";
    internal const string RepresentsGroup = "Represents";

    /// <summary>
    /// Cache of facade objects by identifier. An entry is replaced when the stored object's UML
    /// type no longer matches it, and Forget removes it.
    /// </summary>
    private readonly Dictionary<Identifier, FacadeObject> _objects = new();
    private readonly bool _isReadOnly;

    public UniqueMintFacade(IModelView modelView, bool isReadOnly)
    {
        // A null view is rejected here, so every later access can use ModelView without checking.
        ModelView = modelView ?? throw new ArgumentNullException(nameof(modelView));
        _isReadOnly = isReadOnly;
    }

    public IModelView ModelView { get; }

    /// <summary>
    /// Roots the view holds no object for are dropped. ToList takes the result once instead of
    /// querying the view again on each enumeration.
    /// </summary>
    public IEnumerable<IModelObject> GetRootModelObjects() => ModelView.GetRootIdentifiers().Select(GetModelObject).Where(o => o != null).ToList();

    public IModelObject GetModelObject(Identifier identifier)
    {
        var intermediateObject = ModelView.GetObject(identifier);
        if (intermediateObject == null)
        {
            return null;
        }

        var umlType = intermediateObject.GetUmlType();
        // The cached object is reused only while the UmlType tag is unchanged. If the tag is
        // rewritten, for example from a class type to an interface type, a fresh object of the
        // class Create picks takes its place.
        if (_objects.TryGetValue(intermediateObject.Identifier, out var cached) && cached.UmlType == umlType)
        {
            return cached;
        }

        var created = Create(intermediateObject.Identifier, umlType);
        _objects[intermediateObject.Identifier] = created;
        return created;
    }

    /// <summary>
    /// Null when the object is missing or does not implement T.
    /// </summary>
    public T GetModelObject<T>(Identifier identifier) where T : class, IModelObject => GetModelObject(identifier) as T;

    public T CreateNewModelObject<T>(Identifier ownerId, Identifier newId) where T : class, IModelObject
    {
        CheckWritable();
        // Finds the UML type whose facade interface is exactly T. When several types share that
        // interface, the first in enum order wins.
        var umlType = Enum.GetValues(typeof(AllUmlTypes)).Cast<AllUmlTypes>().FirstOrDefault(t => t.GetMyUmlInterfaceType() == typeof(T));
        if (umlType == AllUmlTypes.NotSet)
        {
            throw new NotSupportedException($"No UML type has the facade interface {typeof(T).Name}.");
        }

        // The new object carries the UmlType tag so GetModelObject picks the matching class, and
        // it gets an empty name so Name reads "".
        var builder = new IntermediateObjectBuilder(newId);
        builder.MetaInfo.AddOrUpdateInfoTag(IntermediateObjectExtensions.UmlTypeTag, umlType.ToStringFast());
        builder.AddOrUpdateProperty("Name", "MyUml", string.Empty);
        ModelView.AddObject(builder.ToIntermediateObject());
        // With a null ownerId the object is added without an owner reference.
        if (ownerId != null)
        {
            ModelView.SetOwner(newId, ownerId);
        }

        // Goes through the cache. The result is null when the object Create picks does not
        // implement T.
        return GetModelObject<T>(newId);
    }

    /// <summary>
    /// Every method of this file that changes the view calls this before touching it, so a
    /// read-only facade throws before anything is changed.
    /// </summary>
    internal void CheckWritable()
    {
        if (_isReadOnly)
        {
            throw new InvalidOperationException("The facade is read-only.");
        }
    }

    /// <summary>
    /// GetModelObject already returns null for a deleted identifier because it asks the view first;
    /// this only drops the stale cache entry.
    /// </summary>
    internal void Forget(Identifier identifier) => _objects.Remove(identifier);

    private FacadeObject Create(Identifier identifier, AllUmlTypes umlType)
    {
        // Maps the facade interface of the UML type to a class. A type with none of these
        // interfaces gets the plain FacadeObject, which offers name, tags, stereotypes and
        // ownership only.
        var facadeInterface = umlType.GetMyUmlInterfaceType();
        if (facadeInterface == typeof(IMyPackage)) return new PackageObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyClass)) return new ClassObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyInterface)) return new InterfaceObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyComponent)) return new ComponentObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMySignal)) return new SignalObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyConnector)) return new ConnectorObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyRelationship)) return new RelationshipObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyConnectorEnd)) return new ConnectorEndObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyDiagram)) return new DiagramObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyGraphNode)) return new GraphNodeObject(this, identifier, umlType);
        if (facadeInterface == typeof(IMyGraphEdge)) return new GraphEdgeObject(this, identifier, umlType);
        return new FacadeObject(this, identifier, umlType);
    }
}

/// <summary>
/// A typed object: reads its intermediate object from the view on each access and writes changes back as new objects.
/// </summary>
internal class FacadeObject : IMyNamedElement
{
    /// <summary>
    /// Tag read by StereotypeString.
    /// </summary>
    private const string StereotypeStringTag = "EA Specifics 1.0::StereotypeString";

    public FacadeObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType)
    {
        Facade = facade;
        Identifier = identifier;
        UmlType = umlType;
    }

    protected UniqueMintFacade Facade { get; }

    protected IModelView View => Facade.ModelView;

    public AllUmlTypes UmlType { get; }

    public Identifier Identifier { get; }

    public IFacade OwningFacade => Facade;

    /// <summary>
    /// Read anew on every access, so any property that uses Data throws once the object has been
    /// deleted from the view.
    /// </summary>
    protected IIntermediateObject Data => View.GetObject(Identifier) ?? throw new InvalidOperationException($"The object {Identifier} is no longer in the view.");

    /// <summary>
    /// Takes an object built from Data with one change applied and hands it to the view after the
    /// writability check.
    /// </summary>
    protected void Write(IIntermediateObject changed)
    {
        Facade.CheckWritable();
        View.AddObject(changed);
    }

    /// <summary>
    /// Follows this object's out-references of the group to facade objects. Targets missing from
    /// the view come back null and are dropped by OfType, as are those not of type T.
    /// </summary>
    protected IEnumerable<T> Targets<T>(string groupName) where T : class
        => View.GetOutReferences(Identifier, groupName).Select(r => Facade.GetModelObject(r.Target)).OfType<T>();

    /// <summary>
    /// The reverse of Targets: objects whose references of the group point here. With the "Owner"
    /// group this gives the owned elements.
    /// </summary>
    protected IEnumerable<T> Sources<T>(string groupName) where T : class
        => View.GetInReferences(Identifier, groupName).Select(r => Facade.GetModelObject(r.Source)).OfType<T>();

    /// <summary>
    /// Removes every reference of the group before adding the new one, so at most one remains. A
    /// null target just clears the group.
    /// </summary>
    protected void SetSingleTarget(string groupName, IModelObject target)
    {
        Facade.CheckWritable();
        View.DeleteReferences(Identifier, groupName);
        if (target != null)
        {
            View.AddReference(Identifier, groupName, target.Identifier);
        }
    }

    public void Delete()
    {
        Facade.CheckWritable();
        View.DeleteObject(Identifier);
        Facade.Forget(Identifier);
    }

    public IMyUmlElement Owner
    {
        // The owner found through the view's owner reference, wrapped by the facade; null when it
        // is not an IMyUmlElement.
        get => Facade.GetModelObject(View.GetOwner(Identifier)) as IMyUmlElement;
        set
        {
            Facade.CheckWritable();
            // Assigning null passes a null owner to the view.
            View.SetOwner(Identifier, value?.Identifier);
        }
    }

    public IEnumerable<IMyUmlElement> OwnedElements => Sources<IMyUmlElement>(UniqueMintFacade.OwnerGroup).ToList();

    /// <summary>
    /// Exact, case-sensitive name match. The values are copied into new records, so the returned
    /// list does not follow later tag changes.
    /// </summary>
    public IEnumerable<IMyTaggedValue> GetTaggedValueByName(string name)
        => Data.Tags.Where(t => t.Name == name).Select(t => (IMyTaggedValue)new TaggedValue(t.Name, t.Value)).ToList();

    public bool HasTaggedValue(string name) => Data.Tags.Any(t => t.Name == name);

    /// <summary>
    /// Ordinal comparison unless the caller passes another one.
    /// </summary>
    public bool HasStereotype(string qualifiedName, StringComparison comparison = StringComparison.Ordinal)
        => Stereotypes.Any(s => string.Equals(s.QualifiedName, qualifiedName, comparison));

    public void RemoveTaggedValue(string name) => Write(Data.DeleteTags(name));

    public void AddOrUpdateTaggedValue(string name, string value) => Write(Data.AddOrUpdateTag(name, value));

    public string Name
    {
        // "" when the object has no MyUml "Name" property.
        get => Data.GetPropertyValue("Name", "MyUml", string.Empty);
        set => Write(Data.AddOrUpdateProperty("Name", "MyUml", value));
    }

    /// <summary>
    /// Only "Stereotype" references are read. Repeated references to one stereotype give one entry,
    /// and targets the view no longer holds are skipped.
    /// </summary>
    public IEnumerable<IMyStereotype> Stereotypes
        => View.GetOutReferences(Identifier, UniqueMintFacade.StereotypeGroup)
            .Select(r => r.Target).Distinct()
            .Select(View.GetObject).Where(s => s != null)
            .Select(s => (IMyStereotype)new Stereotype(s.Identifier, s.GetStereotypeQualifiedName()))
            .ToList();

    /// <summary>
    /// "" when the tag is absent.
    /// </summary>
    public string StereotypeString => Data.GetTagValue(StereotypeStringTag, string.Empty);

    /// <summary>Refers to the stereotype object "{Profile::Stereotype}", creating it under the reference data when the view has none.</summary>
    public void AddStereotype(string qualifiedName)
    {
        Facade.CheckWritable();
        var stereotypeId = StereotypeObject.IdentifierOf(qualifiedName);
        // A missing stereotype object is created and owned by the reference data root, so a later
        // AddStereotype with the same name finds it.
        if (View.GetObject(stereotypeId) == null)
        {
            View.AddObject(StereotypeObject.Create(qualifiedName).ToIntermediateObject());
            View.SetOwner(stereotypeId, ReferenceData.Instance.Root);
        }

        // The reference is added only once, so calling AddStereotype again with the same name
        // changes nothing.
        if (!View.GetOutReferences(Identifier, UniqueMintFacade.StereotypeGroup).Any(r => r.Target == stereotypeId))
        {
            View.AddReference(Identifier, UniqueMintFacade.StereotypeGroup, stereotypeId);
        }
    }

    public void RemoveStereotype(IMyStereotype stereotype)
    {
        Facade.CheckWritable();
        // DeleteReferences clears the whole group, so the references to keep are collected first
        // and added back in their old order. Every reference to the removed stereotype goes,
        // duplicates included.
        var remaining = View.GetOutReferences(Identifier, UniqueMintFacade.StereotypeGroup).Where(r => r.Target != stereotype.Identifier).ToList();
        View.DeleteReferences(Identifier, UniqueMintFacade.StereotypeGroup);
        foreach (var reference in remaining)
        {
            View.AddReference(Identifier, reference.GroupName, reference.Target);
        }
    }

    public override string ToString() => $"{UmlType} {Identifier}";

    /// <summary>
    /// Records give value equality, so two reads of the same tag compare equal.
    /// </summary>
    private sealed record TaggedValue(string Name, string Value) : IMyTaggedValue;

    private sealed record Stereotype(Identifier Identifier, string QualifiedName) : IMyStereotype;
}

/// <summary>An element connectors start from: its outgoings are the connections whose "Source" it is.</summary>
internal class ConnectableObject : FacadeObject, IConnectable
{
    public ConnectableObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType)
        : base(facade, identifier, umlType)
    {
    }

    /// <summary>
    /// Connections whose "Source" reference points at this element. Distinct keeps one entry when a
    /// connection refers to it more than once.
    /// </summary>
    public IEnumerable<IMyUmlElement> Outgoings => Sources<IConnection>("Source").OfType<IMyUmlElement>().Distinct().ToList();
}

internal sealed class PackageObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : ConnectableObject(facade, identifier, umlType), IMyPackage;

internal sealed class ClassObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : ConnectableObject(facade, identifier, umlType), IMyClass;

internal sealed class InterfaceObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : ConnectableObject(facade, identifier, umlType), IMyInterface;

internal sealed class ComponentObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : ConnectableObject(facade, identifier, umlType), IMyComponent;

internal sealed class SignalObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : ConnectableObject(facade, identifier, umlType), IMySignal;

/// <summary>A connection: its ends are the connector-end objects it owns, the source end first.</summary>
internal class ConnectionObject : FacadeObject, IMyNamedConnectorBase
{
    public ConnectionObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType)
        : base(facade, identifier, umlType)
    {
    }

    /// <summary>
    /// Ends with a "SourceConnectorEndOwner" out-reference sort first. OrderBy is stable, so ends
    /// of equal rank keep their ownership order.
    /// </summary>
    public IEnumerable<IMyConnectorEnd> OwnedEnds
        => OwnedElements.OfType<IMyConnectorEnd>()
            .OrderBy(end => View.GetOutReferences(end.Identifier, "SourceConnectorEndOwner").Any() ? 0 : 1)
            .ToList();
}

internal sealed class ConnectorObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : ConnectionObject(facade, identifier, umlType), IMyConnector;

internal sealed class RelationshipObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : ConnectionObject(facade, identifier, umlType), IMyRelationship
{
    /// <summary>
    /// "Source" targets, then "Target" targets. An element referenced both ways appears twice.
    /// </summary>
    public IEnumerable<IMyUmlElement> RelatedElements => Targets<IMyUmlElement>("Source").Concat(Targets<IMyUmlElement>("Target")).ToList();
}

internal sealed class ConnectorEndObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : FacadeObject(facade, identifier, umlType), IMyConnectorEnd
{
    /// <summary>
    /// Only the first "ConnectedObject" target counts; null when there is none.
    /// </summary>
    public IMyUmlElement ConnectedElement => Targets<IMyUmlElement>("ConnectedObject").FirstOrDefault();
}

internal sealed class DiagramObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : FacadeObject(facade, identifier, umlType), IMyDiagram
{
    /// <summary>From info tag "Diagram_Type"; "Use Case" is the use-case diagram; anything unknown is a custom diagram.</summary>
    public DiagramTypes DiagramType
    {
        get
        {
            // Spaces are removed first, so "Use Case" becomes "UseCase" and a tag such as "Class
            // Diagram" can match an enum member named without spaces.
            var type = Data.MetaInfo.GetInfoTag("Diagram_Type")?.Replace(" ", string.Empty);
            if (string.Equals(type, "UseCase", StringComparison.OrdinalIgnoreCase))
            {
                return DiagramTypes.UseCaseDiagram;
            }

            // Case-insensitive parse. A missing tag makes TryParse fail, so it yields Custom.
            return Enum.TryParse(type, true, out DiagramTypes result) ? result : DiagramTypes.Custom;
        }
    }

    /// <summary>
    /// The graph nodes and edges of a diagram are the objects it owns, split by facade type.
    /// </summary>
    public IEnumerable<IMyGraphNode> GraphNodes => OwnedElements.OfType<IMyGraphNode>().ToList();

    public IEnumerable<IMyGraphEdge> GraphEdges => OwnedElements.OfType<IMyGraphEdge>().ToList();
}

internal sealed class GraphNodeObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : FacadeObject(facade, identifier, umlType), IMyGraphNode
{
    public IMyUmlElement Element
    {
        // Only the first "Represents" target counts; the setter keeps at most one.
        get => Targets<IMyUmlElement>(UniqueMintFacade.RepresentsGroup).FirstOrDefault();
        set => SetSingleTarget(UniqueMintFacade.RepresentsGroup, value);
    }
}

internal sealed class GraphEdgeObject(UniqueMintFacade facade, Identifier identifier, AllUmlTypes umlType) : FacadeObject(facade, identifier, umlType), IMyGraphEdge
{
    public IMyUmlElement Element
    {
        get => Targets<IMyUmlElement>(UniqueMintFacade.RepresentsGroup).FirstOrDefault();
        set => SetSingleTarget(UniqueMintFacade.RepresentsGroup, value);
    }
}
