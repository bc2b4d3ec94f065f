/*
 * Gathers the read queries that need only a ModelState, so every reader over a state answers them
 * the same way.
 */
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;

namespace MelteBex.UniqueMint.ModelViews;

/// <summary>
/// The reader queries over one model state, shared by views, selective views and store-based readers.
/// </summary>
internal static class StateQueries
{
    /// <summary>
    /// No owner gives a null identifier, which GetObject turns into null.
    /// </summary>
    public static IIntermediateObject GetOwnerObject(ModelState state, Identifier identifier) => state.GetObject(state.GetOwner(identifier));

    /// <summary>
    /// A null object gives nothing; a target is null for a reference that has none.
    /// </summary>
    public static IEnumerable<Identifier> GetOutReferences(ModelState state, IReadOnlyIntermediateObject intermediateObject, string groupName)
        => intermediateObject == null
            ? Enumerable.Empty<Identifier>()
            : state.GetOut(intermediateObject.Identifier).Where(r => r.GroupName == groupName).Select(r => r.Target);

    /// <summary>
    /// A null group name keeps the references of every group.
    /// </summary>
    public static IEnumerable<IntermediateReference> GetOutReferences(ModelState state, Identifier source, string groupName)
        => state.GetOut(source).Where(r => groupName == null || r.GroupName == groupName);

    public static IEnumerable<IntermediateReference> GetInReferences(ModelState state, Identifier target, string groupName)
        => state.GetIn(target).Where(r => groupName == null || r.GroupName == groupName);

    /// <summary>
    /// Roots are keys of Objects, so each maps to its object.
    /// </summary>
    public static IEnumerable<IIntermediateObject> GetRootObjects(ModelState state) => state.GetRoots().Select(state.GetObject);

    public static IEnumerable<IIntermediateElement> GetElements(ModelState state, Identifier identifier)
    {
        var intermediateObject = state.GetObject(identifier);
        // The object comes first, then its outgoing references; an identifier that is not an
        // object gives an empty sequence.
        if (intermediateObject == null)
        {
            return Enumerable.Empty<IIntermediateElement>();
        }

        return new IIntermediateElement[] { intermediateObject }.Concat(state.GetOut(identifier));
    }
}
