/*
 * Wraps one model state of a repository as an editable view: reads are answered from the current
 * state, and each edit builds a new state through Mutate and drops the cached revision id. The id
 * is produced only when CurrentRevision is read, by storing the current state in the repository,
 * so a run of edits yields one revision. Copying moves objects with their outgoing references into
 * another view, in a single state change when that view is a StaticView and call by call
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace MelteBex.UniqueMint.ModelViews;

/// <summary>
/// The mutable view of a repository revision, e.g. of its empty model to be filled by copying into it. Each change replaces the
/// view's state; the revision id of a changed state is taken from the repository when <see cref="CurrentRevision"/> is read.
/// </summary>
public class StaticView : IModelView
{
    private readonly IntermediateRepository _repository;
    private ModelState _state;
    /// <summary>
    /// Null while the state has changes not yet stored as a revision.
    /// </summary>
    private ObjectId _revision;

    public StaticView(IIntermediateRepository repository, ModelMetadata metadata, ObjectId revision)
    {
        // The repository must be an IntermediateRepository; any other implementation makes this
        // cast throw.
        _repository = (IntermediateRepository)repository;
        _revision = revision;
        _state = _repository.GetState(revision);
        Metadata = metadata;
    }

    internal ModelState State => _state;

    /// <summary>
    /// The state is stored on the first read after a change and the id is kept, so reading again
    /// adds no further revision.
    /// </summary>
    public ObjectId CurrentRevision => _revision ??= _repository.AddRevision(_state);

    public ModelMetadata Metadata { get; }

    internal void Mutate(Action<ModelState.Builder> change)
    {
        var builder = _state.ToBuilder();
        // If the change throws, state and revision stay as they were, because they are replaced
        // only after it returns.
        change(builder);
        _state = builder.ToImmutable();
        _revision = null;
    }

    public IIntermediateObject GetObject(Identifier identifier) => _state.GetObject(identifier);

    public Identifier GetOwner(Identifier identifier) => _state.GetOwner(identifier);

    public IIntermediateObject GetOwnerObject(Identifier identifier) => StateQueries.GetOwnerObject(_state, identifier);

    public IEnumerable<Identifier> GetOutReferences(IReadOnlyIntermediateObject intermediateObject, string groupName) => StateQueries.GetOutReferences(_state, intermediateObject, groupName);

    /// <summary>A null group gives the references of every group.</summary>
    public IEnumerable<IntermediateReference> GetOutReferences(Identifier source, string groupName) => StateQueries.GetOutReferences(_state, source, groupName);

    public IEnumerable<IntermediateReference> GetInReferences(Identifier target) => StateQueries.GetInReferences(_state, target, null);

    public IEnumerable<IntermediateReference> GetInReferences(Identifier target, string groupName) => StateQueries.GetInReferences(_state, target, groupName);

    public IEnumerable<IIntermediateObject> GetRootObjects() => StateQueries.GetRootObjects(_state);

    public IEnumerable<Identifier> GetRootIdentifiers() => _state.GetRoots();

    public IEnumerable<IIntermediateElement> GetElements(Identifier identifier) => StateQueries.GetElements(_state, identifier);

    public void AddObject(IIntermediateObject intermediateObject)
    {
        if (intermediateObject == null)
        {
            throw new ArgumentNullException(nameof(intermediateObject));
        }

        Mutate(b => b.AddObject(intermediateObject));
    }

    public void DeleteObject(Identifier identifier) => Mutate(b => b.DeleteSubtree(identifier));

    public void AddReference(Identifier source, string groupName, Identifier target)
        => Mutate(b => b.AddReference(new IntermediateReference(source, target, groupName)));

    public void DeleteReferences(Identifier source, string groupName) => Mutate(b => b.RemoveReferences(source, groupName));

    public void SetOwner(Identifier child, Identifier owner)
        => Mutate(b =>
        {
            // Removing first lets a null owner detach the child, which then becomes a root.
            b.RemoveReferences(child, ModelState.OwnerGroup);
            if (owner != null)
            {
                b.AddReference(new IntermediateReference(child, owner, ModelState.OwnerGroup));
            }
        });

    /// <summary>
    /// Listed eagerly, so later edits do not change the result.
    /// </summary>
    public IEnumerable<Identifier> GetAllIdentifiers(Identifier root) => _state.GetSubtree(root).ToList();

    public IEnumerable<IIntermediateElement> CachedElements()
    {
        var state = _state;
        // Objects come owners first, and all references follow after every object.
        return state.PreOrder().Select(state.GetObject).Cast<IIntermediateElement>().Concat(state.AllReferences()).ToList();
    }

    public IEnumerable<IIntermediateElement> CachedElementsPostorder()
    {
        var state = _state;
        // Reversing the pre-order puts owned objects before their owners.
        return state.PreOrder().Reverse().Select(state.GetObject).Cast<IIntermediateElement>().Concat(state.AllReferences()).ToList();
    }

    public void CopyToAdditive(IModelView target, IEnumerable<Identifier> roots, IEnumerable<Identifier> excluded, Identifier newOwner = null)
    {
        var state = _state;
        // Null roots or exclusions count as empty; an excluded root is dropped, and an excluded
        // object met during the walk is skipped along with everything it owns.
        var excludedSet = new HashSet<Identifier>(excluded ?? Enumerable.Empty<Identifier>());
        var rootList = (roots ?? Enumerable.Empty<Identifier>()).Where(r => r != null && !excludedSet.Contains(r)).ToList();
        var copied = new List<Identifier>();
        foreach (var root in rootList)
        {
            var stack = new Stack<Identifier>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                // Identifiers without an object in this state are skipped, and the copied list
                // stops repeats; e.g. roots A and its child B copy B once.
                if (excludedSet.Contains(current) || state.GetObject(current) == null || copied.Contains(current))
                {
                    continue;
                }

                copied.Add(current);
                foreach (var child in state.GetOwned(current).Reverse())
                {
                    stack.Push(child);
                }
            }
        }

        Copy(state, target, copied);
        // Each root found in this state is then put under newOwner in the target, replacing the
        // owner it brought along.
        if (newOwner != null)
        {
            foreach (var root in rootList.Where(r => state.GetObject(r) != null))
            {
                target.SetOwner(root, newOwner);
            }
        }
    }

    /// <summary>
    /// Only the listed identifiers are copied, not what they own; those that are not objects here
    /// are dropped.
    /// </summary>
    public void CopyTo(IModelView target, List<Identifier> identifiers) => Copy(_state, target, identifiers.Where(id => _state.GetObject(id) != null).ToList());

    /// <summary>Puts the objects into the target, replacing the target's outgoing references of each by the copied ones.</summary>
    private static void Copy(ModelState state, IModelView target, List<Identifier> identifiers)
    {
        // A StaticView target takes the whole copy in one Mutate, so one new state results instead
        // of one per call.
        if (target is StaticView view)
        {
            view.Mutate(b =>
            {
                foreach (var id in identifiers)
                {
                    b.AddObject(state.GetObject(id));
                    // The target's old outgoing references of each copied object are removed
                    // before the source's are added, so the copy ends with exactly the source's
                    // outgoing references, its owner included.
                    foreach (var reference in b.GetOut(id).ToList())
                    {
                        b.RemoveReference(reference);
                    }
                }

                foreach (var reference in identifiers.SelectMany(state.GetOut))
                {
                    b.AddReference(reference);
                }
            });
            return;
        }

        foreach (var id in identifiers)
        {
            target.AddObject(state.GetObject(id));
            // Other views are cleared group by group through DeleteReferences, with the group
            // names gathered before deleting.
            foreach (var group in target.GetOutReferences(id, null).Select(r => r.GroupName).Distinct().ToList())
            {
                target.DeleteReferences(id, group);
            }
        }

        foreach (var reference in identifiers.SelectMany(state.GetOut))
        {
            target.AddReference(reference.Source, reference.GroupName, reference.Target);
        }
    }
}
