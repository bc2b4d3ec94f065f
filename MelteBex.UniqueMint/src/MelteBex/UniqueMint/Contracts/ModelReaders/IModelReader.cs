using System.Collections.Generic;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace MelteBex.UniqueMint.Contracts.ModelReaders;

/// <summary>
/// Read access to a model: objects, ownership and references. A converter is a reader too: it yields the converted elements of
/// its source.
/// </summary>
public interface IModelReader
{
    /// <summary>Name and source of the model, or null.</summary>
    ModelMetadata Metadata { get; }

    /// <summary>The object, or null (also for a null identifier).</summary>
    IIntermediateObject GetObject(Identifier identifier);

    /// <summary>The target of the "Owner" reference, or null for a root or an unknown object.</summary>
    Identifier GetOwner(Identifier identifier);

    IIntermediateObject GetOwnerObject(Identifier identifier);

    /// <summary>The targets of the object's references of a group.</summary>
    IEnumerable<Identifier> GetOutReferences(IReadOnlyIntermediateObject intermediateObject, string groupName);

    /// <summary>The references of a group from an object.</summary>
    IEnumerable<IntermediateReference> GetOutReferences(Identifier source, string groupName);

    /// <summary>All references to an object.</summary>
    IEnumerable<IntermediateReference> GetInReferences(Identifier target);

    /// <summary>The references of a group to an object.</summary>
    IEnumerable<IntermediateReference> GetInReferences(Identifier target, string groupName);

    IEnumerable<IIntermediateObject> GetRootObjects();

    /// <summary>The objects without owner.</summary>
    IEnumerable<Identifier> GetRootIdentifiers();

    /// <summary>The elements of one identifier: the object and its outgoing references (a converter: what the source object converts to).</summary>
    IEnumerable<IIntermediateElement> GetElements(Identifier identifier);
}

/// <summary>
/// Describes a model a reader delivers.
/// </summary>
public class ModelMetadata
{
    public ModelMetadata(string name, string source, bool isReadOnly)
    {
        Name = name;
        Source = source;
        IsReadOnly = isReadOnly;
    }

    public string Name { get; }

    public string Source { get; }

    public bool IsReadOnly { get; }
}
