using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.ModelViews;

namespace MelteBex.UniqueMint.Contracts;

/// <summary>
/// A mutable view onto one revision of a repository. Changes make a new revision (<see cref="CurrentRevision"/>); the revision the
/// view was opened on stays as it was.
/// </summary>
public interface IModelView : IModelReader
{
    ObjectId CurrentRevision { get; }

    /// <summary>Inserts the object or replaces the object of the same identifier.</summary>
    void AddObject(IIntermediateObject intermediateObject);

    /// <summary>Removes the object, what it owns, and every reference from or to them.</summary>
    void DeleteObject(Identifier identifier);

    /// <summary>Adds a reference; an "Owner" reference replaces the current owner.</summary>
    void AddReference(Identifier source, string groupName, Identifier target);

    void DeleteReferences(Identifier source, string groupName);

    void SetOwner(Identifier child, Identifier owner);

    /// <summary>The root, then everything it owns, depth first; empty when the view has no such object.</summary>
    IEnumerable<Identifier> GetAllIdentifiers(Identifier root);

    /// <summary>All objects (owners before what they own), then all references.</summary>
    IEnumerable<IIntermediateElement> CachedElements();

    /// <summary>All objects, what they own before their owners, then all references.</summary>
    IEnumerable<IIntermediateElement> CachedElementsPostorder();

    /// <summary>
    /// Copies the subtrees of <paramref name="roots"/> (objects, what they own, their references) into <paramref name="target"/>,
    /// leaving out the subtrees of <paramref name="excluded"/>; objects of the same identifier are replaced. With
    /// <paramref name="newOwner"/> the roots are owned by it in the target.
    /// </summary>
    void CopyToAdditive(IModelView target, IEnumerable<Identifier> roots, IEnumerable<Identifier> excluded, Identifier newOwner = null);

    /// <summary>Copies the listed objects and their references into <paramref name="target"/>.</summary>
    void CopyTo(IModelView target, List<Identifier> identifiers);
}

/// <summary>
/// A versioned store of models: each read or each change of a view is a revision.
/// </summary>
public interface IIntermediateRepository : IDisposable
{
    /// <summary>The revision of the empty model.</summary>
    ObjectId EmptyModel { get; }

    /// <summary>The UML profiles the repository's models apply.</summary>
    UmlProfileStore UmlProfileStore { get; }

    /// <summary>Reads the whole model of a reader (roots, then what they own) into a new revision.</summary>
    ObjectId Read(IModelReader reader, ReadOptions readOptions);

    IModelView GetView(ObjectId revision);

    /// <summary>Lets the adapter write the changes from one revision to another.</summary>
    Task SaveAsync(ObjectId from, ObjectId to, IWriteAdapter writeAdapter, SaveOptions saveOptions);

    /// <summary>The identifiers whose object or outgoing references differ between two revisions.</summary>
    ISet<Identifier> Diff(ReadOnlySelectiveView from, ReadOnlySelectiveView to);

    /// <summary>As <see cref="Diff(ReadOnlySelectiveView, ReadOnlySelectiveView)"/>, taking into account only the references of the given kinds.</summary>
    IEnumerable<Identifier> Diff(ReadOnlySelectiveView from, ReadOnlySelectiveView to, ReferenceConstraints constraints, ReferenceConstraints additionalConstraints);

    /// <summary>Drops every revision but the empty model.</summary>
    void Clear();
}
