using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace MelteBex.UniqueMint;

/// <summary>
/// Turns the changes between two converted revisions into write tasks. Both readers are read whole (roots, then what they own);
/// the objects converted from the changed identifiers become create, update (including a move to another owner) or delete tasks,
/// every other object of the current side an unchanged task. Derived coordinators adjust the steps through the protected hooks.
/// </summary>
public abstract class TransactionCoordinatorBase
{
    protected const string OwnerGroupName = "Owner";

    protected TransactionCoordinatorBase(IModelReader fromConverted, IModelReader toConverted)
    {
        FromConverted = fromConverted;
        ToConverted = toConverted;
    }

    /// <summary>The converted state the target was last written with.</summary>
    protected IModelReader FromConverted { get; }

    /// <summary>The converted current state.</summary>
    protected IModelReader ToConverted { get; }

    /// <summary>Writes the changes of the given identifiers; returns those that could not be written.</summary>
    public abstract ISet<Identifier> Write(IEnumerable<Identifier> identifiers, SaveOptions saveOptions);

    /// <summary>
    /// Builds the tasks for the changed identifiers: creates and updates owners first, deletes what is owned first, then the
    /// unchanged rest. <paramref name="unresolved"/> gets the identifiers that converted to nothing on either side.
    /// </summary>
    protected WriteTaskContainer Prepare(List<Identifier> identifiers, out ISet<Identifier> unresolved)
    {
        var before = PostConversionCorrection(false, ReadAll(FromConverted)).ToList();
        var current = PostConversionCorrection(true, ReadAll(ToConverted)).ToList();
        var beforeSide = new Side(before);
        var currentSide = new Side(current);

        GenerateOrderingData(new HashSet<IIntermediateElement>(before), new HashSet<IIntermediateElement>(current),
            new HashSet<Identifier>(LostAndFound.Instance.Identifiers));

        // The objects the changed identifiers convert to, on either side.
        var touched = new HashSet<Identifier>();
        unresolved = new HashSet<Identifier>();
        foreach (var id in identifiers)
        {
            var produced = SafeElements(FromConverted, id).Concat(SafeElements(ToConverted, id)).OfType<IIntermediateObject>().Select(o => o.Identifier).ToList();
            if (produced.Count == 0 && !beforeSide.Objects.ContainsKey(id) && !currentSide.Objects.ContainsKey(id))
            {
                unresolved.Add(id);
            }

            touched.UnionWith(produced);
            if (beforeSide.Objects.ContainsKey(id) || currentSide.Objects.ContainsKey(id))
            {
                touched.Add(id);
            }
        }

        var newCandidates = touched.Where(id => currentSide.Objects.ContainsKey(id) && !beforeSide.Objects.ContainsKey(id))
            .Select(id => new KeyValuePair<string, IIntermediateElement>(id.Id, currentSide.Objects[id])).ToList();
        var deletedCandidates = touched.Where(id => beforeSide.Objects.ContainsKey(id) && !currentSide.Objects.ContainsKey(id))
            .Select(id => new KeyValuePair<string, IIntermediateElement>(id.Id, beforeSide.Objects[id])).ToList();
        var identical = new HashSet<Identifier>(DetectIdenticalElements(newCandidates, deletedCandidates).Select(o => o.Identifier));

        var container = new WriteTaskContainer();
        foreach (var id in currentSide.Order)
        {
            var currentObject = currentSide.Objects[id];
            var currentReferences = currentSide.ReferencesOf(id);
            var currentOwner = currentSide.OwnerOf(id);
            if (!touched.Contains(id) || identical.Contains(id))
            {
                container.AddRange(GetUnchangedTask(currentObject, currentReferences.ToList(), currentOwner));
                continue;
            }

            if (!beforeSide.Objects.TryGetValue(id, out var oldObject))
            {
                var references = currentReferences.ToList();
                FixWriteTaskReferences(references, currentReferences);
                container.Add(new ElementWriteTask(TaskType.Create, id, currentObject.MetaInfo, currentObject, references, currentOwner));
                continue;
            }

            var oldReferences = beforeSide.ReferencesOf(id);
            var modifiedProperties = GetModifiedProperties(currentObject.PropertyBag, oldObject.PropertyBag).ToList();
            var changedReferences = currentReferences.Except(oldReferences).ToList();
            FixWriteTaskReferences(changedReferences, currentReferences);
            container.AddRange(GetUpdateTasks(currentObject, modifiedProperties, changedReferences, currentOwner, currentReferences,
                oldObject, oldReferences, beforeSide.OwnerOf(id)));
        }

        foreach (var id in Enumerable.Reverse(beforeSide.Order))
        {
            if (currentSide.Objects.ContainsKey(id) || !touched.Contains(id) || identical.Contains(id))
            {
                continue;
            }

            var oldObject = beforeSide.Objects[id];
            container.Add(new ElementWriteTask(TaskType.Delete, id, oldObject.MetaInfo, oldObject, beforeSide.ReferencesOf(id), beforeSide.OwnerOf(id)));
        }

        return container;
    }

    #region hooks

    /// <summary>Adjusts the references a create or update task carries.</summary>
    protected virtual void FixWriteTaskReferences(List<IntermediateReference> writeTaskReferences, HashSet<IntermediateReference> currentStateReferences)
    {
    }

    /// <summary>Objects that are new under one identifier but stand for a deleted one; they are neither created nor deleted.</summary>
    protected virtual IEnumerable<IIntermediateObject> DetectIdenticalElements(List<KeyValuePair<string, IIntermediateElement>> newElementsCandidates,
        List<KeyValuePair<string, IIntermediateElement>> deletedElementsCandidates)
    {
        return Enumerable.Empty<IIntermediateObject>();
    }

    /// <summary>Corrects the converted elements of one side before they are compared.</summary>
    protected virtual IEnumerable<IIntermediateElement> PostConversionCorrection(bool currentModel, IEnumerable<IIntermediateElement> convertedElements)
    {
        return convertedElements;
    }

    /// <summary>
    /// The tasks of an object present on both sides: an update with the changed properties and references and the current owner,
    /// or an unchanged task when nothing changed.
    /// </summary>
    protected virtual IEnumerable<IWriteTask> GetUpdateTasks(IIntermediateObject updatedObject, IEnumerable<IntermediateProperty> modifiedProperties,
        List<IntermediateReference> references, Identifier ownerOfUpdatedObject, HashSet<IntermediateReference> currentReferences,
        IIntermediateObject oldObject, HashSet<IntermediateReference> oldReferences, Identifier ownerOfOldObject)
    {
        var properties = modifiedProperties.ToList();
        if (properties.Count == 0 && references.Count == 0 && ownerOfOldObject == ownerOfUpdatedObject
            && !IsAlwaysWritten(updatedObject))
        {
            return GetUnchangedTask(updatedObject, references, ownerOfUpdatedObject);
        }

        return new IWriteTask[]
        {
            new PropertyWriteTask(TaskType.Update, updatedObject.Identifier, updatedObject.MetaInfo, properties, references, ownerOfUpdatedObject)
        };
    }

    /// <summary>Prepares whatever the target needs to keep the order of elements; nothing by default.</summary>
    protected virtual void GenerateOrderingData(HashSet<IIntermediateElement> elementsBeforeLastWrite, HashSet<IIntermediateElement> elementsCurrent,
        HashSet<Identifier> lostAndFounds)
    {
    }

    /// <summary>The properties of the updated object that differ from the old one.</summary>
    protected virtual IEnumerable<IntermediateProperty> GetModifiedProperties(IEnumerable<IntermediateProperty> updatedObjectProperties,
        IEnumerable<IntermediateProperty> oldObjectProperties)
    {
        return updatedObjectProperties.Except(oldObjectProperties);
    }

    #endregion

    protected IEnumerable<IWriteTask> GetUnchangedTask(IIntermediateObject intermediateObject, List<IntermediateReference> references, Identifier owner)
    {
        return new IWriteTask[] { new ElementWriteTask(TaskType.Unchanged, intermediateObject.Identifier, intermediateObject.MetaInfo, intermediateObject, references, owner) };
    }

    /// <summary>Objects of the lost-and-found container are written on every save.</summary>
    protected bool IsAlwaysWritten(IIntermediateObject intermediateObject) => LostAndFound.Instance.Identifiers.Contains(intermediateObject.Identifier);

    private static IEnumerable<IIntermediateElement> SafeElements(IModelReader reader, Identifier id) => reader.GetElements(id) ?? Enumerable.Empty<IIntermediateElement>();

    /// <summary>Everything a reader yields: roots first, then what each owns (ownership taken from the reader).</summary>
    private static IEnumerable<IIntermediateElement> ReadAll(IModelReader reader)
    {
        var result = new List<IIntermediateElement>();
        var visited = new HashSet<Identifier>();
        var queue = new Queue<Identifier>(reader.GetRootIdentifiers() ?? Enumerable.Empty<Identifier>());
        while (queue.Count > 0)
        {
            var id = queue.Dequeue();
            if (id == null || !visited.Add(id))
            {
                continue;
            }

            result.AddRange(SafeElements(reader, id));
            foreach (var owned in reader.GetInReferences(id).Where(r => r.GroupName == OwnerGroupName))
            {
                queue.Enqueue(owned.Source);
            }
        }

        return result;
    }

    /// <summary>
    /// One side's converted elements, indexed: objects in the order they came (owners first), references by source.
    /// </summary>
    private sealed class Side
    {
        private readonly Dictionary<Identifier, HashSet<IntermediateReference>> _references = new();

        public Side(IEnumerable<IIntermediateElement> elements)
        {
            foreach (var element in elements)
            {
                switch (element)
                {
                    case IIntermediateObject intermediateObject:
                        if (!Objects.ContainsKey(intermediateObject.Identifier))
                        {
                            Order.Add(intermediateObject.Identifier);
                        }

                        Objects[intermediateObject.Identifier] = intermediateObject;
                        break;
                    case IntermediateReference reference:
                        if (!_references.TryGetValue(reference.Source, out var set))
                        {
                            _references[reference.Source] = set = new HashSet<IntermediateReference>();
                        }

                        set.Add(reference);
                        break;
                }
            }
        }

        public Dictionary<Identifier, IIntermediateObject> Objects { get; } = new();

        public List<Identifier> Order { get; } = new();

        public HashSet<IntermediateReference> ReferencesOf(Identifier id)
            => _references.TryGetValue(id, out var set) ? new HashSet<IntermediateReference>(set) : new HashSet<IntermediateReference>();

        public Identifier OwnerOf(Identifier id)
            => _references.TryGetValue(id, out var set) ? set.FirstOrDefault(r => r.GroupName == OwnerGroupName)?.Target : null;
    }
}

/// <summary>
/// The tasks a coordinator prepared, by kind and all together in the order they were made.
/// </summary>
public sealed class WriteTaskContainer
{
    private readonly List<IWriteTask> _allTasks = new();

    public IEnumerable<IWriteTask> AllTasks => _allTasks;

    public IEnumerable<IWriteTask> CreateTasks => _allTasks.Where(t => t.CommandType is TaskType.Create or TaskType.CreateObject);

    public IEnumerable<IWriteTask> UpdateTasks => _allTasks.Where(t => t.CommandType == TaskType.Update);

    public IEnumerable<IWriteTask> DeleteTasks => _allTasks.Where(t => t.CommandType is TaskType.Delete or TaskType.DeleteObject);

    internal void Add(IWriteTask task) => _allTasks.Add(task);

    internal void AddRange(IEnumerable<IWriteTask> tasks) => _allTasks.AddRange(tasks);
}
