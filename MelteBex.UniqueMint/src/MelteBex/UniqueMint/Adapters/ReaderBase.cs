/*
 * Answers every read query of the reader interface from the state of the attached ModelStore. Each
 * lookup goes either straight to that state or through StateQueries with the state passed in. A
 * derived reader only has to supply the root identifiers. The state is read again on each call, so
 * swapping ModelStore redirects all later queries.
 */
using System.Collections.Generic;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Contracts.ObjectStore;
using MelteBex.UniqueMint.ModelViews;

namespace MelteBex.UniqueMint.Adapters;

/// <summary>
/// A reader that answers from the <see cref="ModelStore"/> it filled; derived readers name their roots.
/// </summary>
public abstract class ReaderBase : IModelReader
{
    public ModelStore ModelStore { get; set; }

    /// <summary>
    /// With no store attached, queries run against ModelState.Empty instead of dereferencing a null
    /// store.
    /// </summary>
    private ModelState State => ModelStore?.State ?? ModelState.Empty;

    public virtual ModelMetadata Metadata => null;

    public abstract IEnumerable<Identifier> GetRootIdentifiers();

    public virtual IIntermediateObject GetObject(Identifier identifier) => State.GetObject(identifier);

    public virtual Identifier GetOwner(Identifier identifier) => State.GetOwner(identifier);

    public virtual IIntermediateObject GetOwnerObject(Identifier identifier) => StateQueries.GetOwnerObject(State, identifier);

    public virtual IEnumerable<Identifier> GetOutReferences(IReadOnlyIntermediateObject intermediateObject, string groupName) => StateQueries.GetOutReferences(State, intermediateObject, groupName);

    public virtual IEnumerable<IntermediateReference> GetOutReferences(Identifier source, string groupName) => StateQueries.GetOutReferences(State, source, groupName);

    /// <summary>
    /// The ungrouped overload passes null as the group name to the same query the grouped overload
    /// uses.
    /// </summary>
    public virtual IEnumerable<IntermediateReference> GetInReferences(Identifier target) => StateQueries.GetInReferences(State, target, null);

    public virtual IEnumerable<IntermediateReference> GetInReferences(Identifier target, string groupName) => StateQueries.GetInReferences(State, target, groupName);

    public virtual IEnumerable<IIntermediateObject> GetRootObjects()
    {
        // Deferred iterator: the root identifiers and their objects are fetched only when the
        // result is enumerated, from whatever store is attached then.
        foreach (var id in GetRootIdentifiers())
        {
            var intermediateObject = GetObject(id);
            // A root identifier with no object in the state is skipped, so this can yield fewer
            // objects than GetRootIdentifiers returns. Because GetObject is virtual, an override
            // decides which roots are found.
            if (intermediateObject != null)
            {
                yield return intermediateObject;
            }
        }
    }

    public virtual IEnumerable<IIntermediateElement> GetElements(Identifier identifier) => StateQueries.GetElements(State, identifier);
}
