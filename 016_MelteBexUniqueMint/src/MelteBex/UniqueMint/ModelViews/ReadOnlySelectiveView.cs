using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace MelteBex.UniqueMint.ModelViews;

/// <summary>
/// A read-only reader of one revision that yields only the references the constraints select: those between objects of the
/// revision, those leaving it, or both.
/// </summary>
public class ReadOnlySelectiveView : IModelReader
{
    private readonly ModelState _state;

    public ReadOnlySelectiveView(IIntermediateRepository repository, ObjectId revision, ReferenceConstraints constraints)
    {
        Repository = repository;
        Revision = revision;
        Constraints = constraints;
        var state = ((IntermediateRepository)repository).GetState(revision);
        _state = constraints == ReferenceConstraints.All ? state : Select(state, constraints);
    }

    public IIntermediateRepository Repository { get; }

    public ObjectId Revision { get; }

    public ReferenceConstraints Constraints { get; }

    internal ModelState State => _state;

    public virtual ModelMetadata Metadata => null;

    public IIntermediateObject GetObject(Identifier identifier) => _state.GetObject(identifier);

    public Identifier GetOwner(Identifier identifier) => _state.GetOwner(identifier);

    public IIntermediateObject GetOwnerObject(Identifier identifier) => StateQueries.GetOwnerObject(_state, identifier);

    public IEnumerable<Identifier> GetOutReferences(IReadOnlyIntermediateObject intermediateObject, string groupName) => StateQueries.GetOutReferences(_state, intermediateObject, groupName);

    public IEnumerable<IntermediateReference> GetOutReferences(Identifier source, string groupName) => StateQueries.GetOutReferences(_state, source, groupName);

    public IEnumerable<IntermediateReference> GetInReferences(Identifier target) => StateQueries.GetInReferences(_state, target, null);

    public IEnumerable<IntermediateReference> GetInReferences(Identifier target, string groupName) => StateQueries.GetInReferences(_state, target, groupName);

    public IEnumerable<IIntermediateObject> GetRootObjects() => StateQueries.GetRootObjects(_state);

    public IEnumerable<Identifier> GetRootIdentifiers() => _state.GetRoots();

    public IEnumerable<IIntermediateElement> GetElements(Identifier identifier) => StateQueries.GetElements(_state, identifier);

    /// <summary>The state with only the references of the selected kinds; ownership always stays.</summary>
    internal static ModelState Select(ModelState state, ReferenceConstraints constraints)
    {
        var builder = state.ToBuilder();
        foreach (var reference in state.AllReferences().ToList())
        {
            var between = reference.Target != null && state.Objects.ContainsKey(reference.Target);
            var keep = reference.GroupName == ModelState.OwnerGroup
                       || (between && constraints.HasFlag(ReferenceConstraints.Between))
                       || (!between && constraints.HasFlag(ReferenceConstraints.External));
            if (!keep)
            {
                builder.RemoveReference(reference);
            }
        }

        return builder.ToImmutable();
    }
}
