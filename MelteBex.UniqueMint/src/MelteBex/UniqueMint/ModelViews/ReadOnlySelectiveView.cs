using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts.ObjectStore;

namespace MelteBex.UniqueMint.ModelViews;

/// <summary>
/// A read-only reader of one revision that yields only the references the constraints select: those between objects of the
/// revision, those leaving it, or both.
/// </summary>
public class ReadOnlySelectiveView : ReaderBase
{
    public ReadOnlySelectiveView(IIntermediateRepository repository, ObjectId revision, ReferenceConstraints constraints)
    {
        Repository = repository;
        Revision = revision;
        Constraints = constraints;
        var state = ((IntermediateRepository)repository).GetState(revision);
        ModelStore = new ModelStore(constraints == ReferenceConstraints.All ? state : Select(state, constraints));
    }

    public IIntermediateRepository Repository { get; }

    public ObjectId Revision { get; }

    public ReferenceConstraints Constraints { get; }

    internal ModelState State => ModelStore.State;

    public override IEnumerable<Identifier> GetRootIdentifiers() => State.GetRoots();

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
