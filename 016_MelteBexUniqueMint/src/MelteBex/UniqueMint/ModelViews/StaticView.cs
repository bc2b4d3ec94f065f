using System.Collections.Generic;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace MelteBex.UniqueMint.ModelViews;

/// <summary>
/// A view opened on a given revision of a repository, e.g. its empty model, to be filled by copying into it.
/// </summary>
public class StaticView : IModelView
{
    private readonly ModelView _view;

    public StaticView(IIntermediateRepository repository, ModelMetadata metadata, ObjectId revision)
    {
        _view = new ModelView((IntermediateRepository)repository, revision);
        Metadata = metadata;
    }

    public ModelMetadata Metadata { get; }

    public ObjectId CurrentRevision => _view.CurrentRevision;

    public IIntermediateObject GetObject(Identifier identifier) => _view.GetObject(identifier);

    public Identifier GetOwner(Identifier identifier) => _view.GetOwner(identifier);

    public IIntermediateObject GetOwnerObject(Identifier identifier) => _view.GetOwnerObject(identifier);

    public IEnumerable<Identifier> GetOutReferences(IReadOnlyIntermediateObject intermediateObject, string groupName) => _view.GetOutReferences(intermediateObject, groupName);

    public IEnumerable<IntermediateReference> GetOutReferences(Identifier source, string groupName) => _view.GetOutReferences(source, groupName);

    public IEnumerable<IntermediateReference> GetInReferences(Identifier target) => _view.GetInReferences(target);

    public IEnumerable<IntermediateReference> GetInReferences(Identifier target, string groupName) => _view.GetInReferences(target, groupName);

    public IEnumerable<IIntermediateObject> GetRootObjects() => _view.GetRootObjects();

    public IEnumerable<Identifier> GetRootIdentifiers() => _view.GetRootIdentifiers();

    public IEnumerable<IIntermediateElement> GetElements(Identifier identifier) => _view.GetElements(identifier);

    public void AddObject(IIntermediateObject intermediateObject) => _view.AddObject(intermediateObject);

    public void DeleteObject(Identifier identifier) => _view.DeleteObject(identifier);

    public void AddReference(Identifier source, string groupName, Identifier target) => _view.AddReference(source, groupName, target);

    public void DeleteReferences(Identifier source, string groupName) => _view.DeleteReferences(source, groupName);

    public void SetOwner(Identifier child, Identifier owner) => _view.SetOwner(child, owner);

    public IEnumerable<Identifier> GetAllIdentifiers(Identifier root) => _view.GetAllIdentifiers(root);

    public IEnumerable<IIntermediateElement> CachedElements() => _view.CachedElements();

    public IEnumerable<IIntermediateElement> CachedElementsPostorder() => _view.CachedElementsPostorder();

    public void CopyToAdditive(IModelView target, IEnumerable<Identifier> roots, IEnumerable<Identifier> excluded, Identifier newOwner = null)
        => _view.CopyToAdditive(target, roots, excluded, newOwner);

    public void CopyTo(IModelView target, List<Identifier> identifiers) => _view.CopyTo(target, identifiers);
}
