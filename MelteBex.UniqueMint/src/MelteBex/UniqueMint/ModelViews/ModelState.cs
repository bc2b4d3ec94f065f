/*
 * Holds one immutable model revision as three indexes: objects sorted by identifier, and each
 * reference listed under its source and, when it has a target, also under its target. Ownership is
 * an ordinary reference in the "Owner" group from child to owner, so owners, owned objects, roots,
 * subtrees and pre-order walks are all derived from the reference indexes. Changes go through a
 * Builder taken from a state with ToBuilder; it edits copies of the three indexes, and ToImmutable
 * yields a new state while the old one stays as it was.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;

namespace MelteBex.UniqueMint.ModelViews;

/// <summary>
/// The content of one revision: objects by identifier, references by source and by target. Immutable; a builder makes the next one.
/// </summary>
internal sealed class ModelState
{
    /// <summary>
    /// Group name that marks a reference from an object to its owner; the builder keeps at most one
    /// such reference per source.
    /// </summary>
    public const string OwnerGroup = "Owner";

    public static readonly ModelState Empty = new ModelState(
        ImmutableSortedDictionary<Identifier, IIntermediateObject>.Empty,
        ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>>.Empty,
        ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>>.Empty);

    private ModelState(ImmutableSortedDictionary<Identifier, IIntermediateObject> objects,
        ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>> outReferences,
        ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>> inReferences)
    {
        Objects = objects;
        OutReferences = outReferences;
        InReferences = inReferences;
    }

    public ImmutableSortedDictionary<Identifier, IIntermediateObject> Objects { get; }

    public ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>> OutReferences { get; }

    public ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>> InReferences { get; }

    public Builder ToBuilder() => new Builder(this);

    /// <summary>
    /// A null identifier gives null without reaching the dictionary; GetOut and GetIn guard null
    /// the same way, while the builder's lookups do not.
    /// </summary>
    public IIntermediateObject GetObject(Identifier identifier)
        => identifier != null && Objects.TryGetValue(identifier, out var result) ? result : null;

    public IEnumerable<IntermediateReference> GetOut(Identifier source)
        => source != null && OutReferences.TryGetValue(source, out var list) ? list : Enumerable.Empty<IntermediateReference>();

    public IEnumerable<IntermediateReference> GetIn(Identifier target)
        => target != null && InReferences.TryGetValue(target, out var list) ? list : Enumerable.Empty<IntermediateReference>();

    /// <summary>
    /// Takes the target of the first Owner reference leaving the object, or null when there is
    /// none; the owner found need not be an object of this state.
    /// </summary>
    public Identifier GetOwner(Identifier identifier) => GetOut(identifier).FirstOrDefault(r => r.GroupName == OwnerGroup)?.Target;

    /// <summary>The objects the object owns, in the order they were put under it.</summary>
    public IEnumerable<Identifier> GetOwned(Identifier identifier)
        => GetIn(identifier).Where(r => r.GroupName == OwnerGroup).Select(r => r.Source).Where(Objects.ContainsKey);

    /// <summary>Objects whose owner is missing or not an object of this state.</summary>
    public IEnumerable<Identifier> GetRoots()
        => Objects.Keys.Where(id => GetOwner(id) is not { } owner || !Objects.ContainsKey(owner));

    /// <summary>The root and what it owns, depth first; a cycle is walked once.</summary>
    public IEnumerable<Identifier> GetSubtree(Identifier root)
    {
        // An identifier that is not an object yields nothing, so a dangling root gives an empty
        // walk.
        if (!Objects.ContainsKey(root))
        {
            yield break;
        }

        var visited = new HashSet<Identifier>();
        var stack = new Stack<Identifier>();
        stack.Push(root);
        while (stack.Count > 0)
        {
            var current = stack.Pop();
            // An identifier already yielded is skipped, which ends the walk on an ownership cycle
            // instead of looping.
            if (!visited.Add(current))
            {
                continue;
            }

            yield return current;
            // Children are pushed in reverse so the first owned object is popped first; e.g. A
            // owning B and then C yields A, then B and B's subtree, then C.
            foreach (var child in GetOwned(current).Reverse())
            {
                stack.Push(child);
            }
        }
    }

    /// <summary>Every object, owners before what they own.</summary>
    public IEnumerable<Identifier> PreOrder()
    {
        var visited = new HashSet<Identifier>();
        // The roots are materialised before walking, and the visited set keeps each object yielded
        // once.
        foreach (var root in GetRoots().ToList())
        {
            foreach (var id in GetSubtree(root))
            {
                if (visited.Add(id))
                {
                    yield return id;
                }
            }
        }

        // Objects on an ownership cycle have no root; they come last.
        foreach (var id in Objects.Keys.Where(id => !visited.Contains(id)))
        {
            // These come in identifier order, since Objects is sorted by key.
            yield return id;
        }
    }

    /// <summary>
    /// References are taken from the source index only, so each appears once, including those
    /// without a target.
    /// </summary>
    public IEnumerable<IntermediateReference> AllReferences() => OutReferences.Values.SelectMany(list => list);

    /// <summary>
    /// Changes a state into the next one.
    /// </summary>
    internal sealed class Builder
    {
        private readonly ImmutableSortedDictionary<Identifier, IIntermediateObject>.Builder _objects;
        private readonly ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>>.Builder _out;
        private readonly ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>>.Builder _in;

        public Builder(ModelState state)
        {
            _objects = state.Objects.ToBuilder();
            _out = state.OutReferences.ToBuilder();
            _in = state.InReferences.ToBuilder();
        }

        public bool Contains(Identifier identifier) => _objects.ContainsKey(identifier);

        /// <summary>
        /// Unlike ModelState.GetObject there is no null check; the identifier goes straight to the
        /// dictionary.
        /// </summary>
        public IIntermediateObject GetObject(Identifier identifier) => _objects.TryGetValue(identifier, out var result) ? result : null;

        public IEnumerable<IntermediateReference> GetOut(Identifier source)
            => _out.TryGetValue(source, out var list) ? list : Enumerable.Empty<IntermediateReference>();

        public IEnumerable<IntermediateReference> GetIn(Identifier target)
            => _in.TryGetValue(target, out var list) ? list : Enumerable.Empty<IntermediateReference>();

        /// <summary>
        /// Replaces any object with the same identifier and leaves that identifier's references as
        /// they are.
        /// </summary>
        public void AddObject(IIntermediateObject intermediateObject) => _objects[intermediateObject.Identifier] = intermediateObject;

        public void AddReference(IntermediateReference reference)
        {
            // An Owner reference first removes every Owner reference of its source, so an object
            // has one owner at most; e.g. X owned by A and then given owner B loses X-to-A from
            // both indexes before X-to-B is appended. References of other groups that are already
            // listed under the source are skipped, so no duplicate is stored.
            if (reference.GroupName == OwnerGroup)
            {
                RemoveReferences(reference.Source, OwnerGroup);
            }
            else if (GetOut(reference.Source).Contains(reference))
            {
                return;
            }

            _out[reference.Source] = (_out.TryGetValue(reference.Source, out var outList) ? outList : ImmutableList<IntermediateReference>.Empty).Add(reference);
            // A reference without a target is kept only under its source.
            if (reference.Target != null)
            {
                _in[reference.Target] = (_in.TryGetValue(reference.Target, out var inList) ? inList : ImmutableList<IntermediateReference>.Empty).Add(reference);
            }
        }

        /// <summary>
        /// The reference is matched in both lists by IntermediateReference's equality.
        /// </summary>
        public void RemoveReference(IntermediateReference reference)
        {
            Remove(_out, reference.Source, reference);
            if (reference.Target != null)
            {
                Remove(_in, reference.Target, reference);
            }
        }

        public void RemoveReferences(Identifier source, string groupName)
        {
            foreach (var reference in GetOut(source).Where(r => r.GroupName == groupName).ToList())
            {
                RemoveReference(reference);
            }
        }

        /// <summary>Removes the object, what it owns, and every reference from or to them.</summary>
        public void DeleteSubtree(Identifier root)
        {
            // The subtree is gathered first by following Owner references in the builder's own
            // indexes; identifiers that are not objects are gathered too, so the root need not be
            // an object.
            var subtree = new List<Identifier>();
            var stack = new Stack<Identifier>();
            stack.Push(root);
            var visited = new HashSet<Identifier>();
            while (stack.Count > 0)
            {
                var current = stack.Pop();
                if (!visited.Add(current))
                {
                    continue;
                }

                subtree.Add(current);
                foreach (var child in GetIn(current).Where(r => r.GroupName == OwnerGroup).Select(r => r.Source))
                {
                    stack.Push(child);
                }
            }

            foreach (var id in subtree)
            {
                // Incoming references go as well, including those from objects outside the
                // subtree, so nothing is left pointing at a removed object.
                foreach (var reference in GetOut(id).Concat(GetIn(id)).ToList())
                {
                    RemoveReference(reference);
                }

                _objects.Remove(id);
            }
        }

        public ModelState ToImmutable() => new ModelState(_objects.ToImmutable(), _out.ToImmutable(), _in.ToImmutable());

        private static void Remove(ImmutableDictionary<Identifier, ImmutableList<IntermediateReference>>.Builder index, Identifier key, IntermediateReference reference)
        {
            if (index.TryGetValue(key, out var list))
            {
                list = list.Remove(reference);
                // An emptied list drops its key, so GetOut and GetIn fall back to the empty
                // sequence and no empty entries build up; e.g. removing the only reference of X
                // removes X's key.
                if (list.IsEmpty)
                {
                    index.Remove(key);
                }
                else
                {
                    index[key] = list;
                }
            }
        }
    }
}
