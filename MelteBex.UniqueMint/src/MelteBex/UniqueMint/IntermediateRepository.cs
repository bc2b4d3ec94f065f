/*
 * Keeps model revisions in memory, each an immutable ModelState stored under an ObjectId drawn
 * from a growing counter. Read walks a reader breadth-first from its roots, following "Owner"
 * in-references down to owned objects, collects objects and references, and stores them as a new
 * revision. GetView opens a view on a revision, SaveAsync hands a revision range to a write
 * adapter, and Diff lists the identifiers whose objects or out-references differ between two
 * states. The revision table and counter are guarded by one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.ModelViews;

namespace MelteBex.UniqueMint;

/// <summary>
/// The in-memory versioned repository: each revision is an immutable model state; views change copies of them.
/// </summary>
public class IntermediateRepository : IIntermediateRepository
{
    /// <summary>
    /// Guards _revisions and _lastRevision against concurrent use.
    /// </summary>
    private readonly object _lock = new object();
    private readonly Dictionary<ObjectId, ModelState> _revisions = new Dictionary<ObjectId, ModelState>();
    private long _lastRevision;

    public IntermediateRepository(string name)
    {
        Name = name;
        // Stored first, so the empty model gets id 1 and is the revision Clear keeps.
        EmptyModel = AddRevision(ModelState.Empty);
    }

    public string Name { get; }

    public ObjectId EmptyModel { get; }

    public UmlProfileStore UmlProfileStore { get; } = new UmlProfileStore();

    internal ModelState GetState(ObjectId revision)
    {
        lock (_lock)
        {
            // A null or unknown revision throws ArgumentException.
            if (revision is null || !_revisions.TryGetValue(revision, out var state))
            {
                throw new ArgumentException($"Unknown revision '{revision}' in repository '{Name}'.", nameof(revision));
            }

            return state;
        }
    }

    internal ObjectId AddRevision(ModelState state)
    {
        lock (_lock)
        {
            // Pre-increment from 0, so ids start at 1. The counter is never reset, so ids are not
            // reused, even after Clear.
            var revision = new ObjectId(++_lastRevision);
            _revisions.Add(revision, state);
            return revision;
        }
    }

    /// <summary>The profile models of the technologies in use; converters read into this repository look stereotypes up in them.</summary>
    public IReadOnlyList<IModelView> TechnologyViews { get; private set; } = Array.Empty<IModelView>();

    /// <summary>Takes the profiles now in the store as the technology views.</summary>
    public void InitializeTechnologyViews() => TechnologyViews = UmlProfileStore.Profiles.ToList();

    public ObjectId Read(IModelReader reader, ReadOptions readOptions)
    {
        readOptions ??= new ReadOptions();
        // A converter without profiles gets the technology views; those stay empty until
        // InitializeTechnologyViews has run.
        if (reader is Converters.ConverterBase converter && !converter.Profiles.Any())
        {
            converter.Profiles = TechnologyViews;
        }
        var builder = ModelState.Empty.ToBuilder();
        // The visited set skips identifiers met again, such as repeated roots or cycles in the
        // ownership walk.
        var queue = new Queue<Identifier>(reader.GetRootIdentifiers() ?? Enumerable.Empty<Identifier>());
        var visited = new HashSet<Identifier>();
        var references = new List<IntermediateReference>();
        long read = 0;
        while (queue.Count > 0)
        {
            // On cancellation the loop stops, and the objects and references read so far are still
            // stored as a revision.
            if (readOptions.CancellationToken.IsCancellationRequested && !readOptions.ThrowOnProgressIfCancellationRequested)
            {
                break;
            }

            var id = queue.Dequeue();
            if (id == null || !visited.Add(id))
            {
                continue;
            }

            foreach (var element in reader.GetElements(id) ?? Enumerable.Empty<IIntermediateElement>())
            {
                if (element is IIntermediateObject intermediateObject)
                {
                    builder.AddObject(intermediateObject);
                }
                else if (element is IntermediateReference reference)
                {
                    references.Add(reference);
                }
            }

            // Owned objects are found through the reader's "Owner" in-references; for a
            // ConverterBase these come from its source model.
            foreach (var owned in reader.GetInReferences(id).Where(r => r.GroupName == ModelState.OwnerGroup))
            {
                queue.Enqueue(owned.Source);
            }

            // Reports the count read so far and an estimated total of read plus queued: after the
            // third object with five queued, that is (3, 8).
            readOptions.ReportProgress(++read, read + queue.Count);
        }

        // References go in once every object is there, so the owner of each object is known in one pass.
        foreach (var reference in references)
        {
            builder.AddReference(reference);
        }

        return AddRevision(builder.ToImmutable());
    }

    public IModelView GetView(ObjectId revision) => new StaticView(this, null, revision);

    public async Task SaveAsync(ObjectId from, ObjectId to, IWriteAdapter writeAdapter, SaveOptions saveOptions)
    {
        saveOptions ??= new SaveOptions();
        if (writeAdapter is IAsyncWriteAdapter asyncWriteAdapter)
        {
            // An async adapter is awaited directly. Any other adapter's synchronous Save runs on
            // the thread pool, and the token only stops it before it starts.
            await asyncWriteAdapter.SaveAsync(this, from, to, saveOptions).ConfigureAwait(false);
        }
        else
        {
            await Task.Run(() => writeAdapter.Save(this, from, to, saveOptions), saveOptions.CancellationToken).ConfigureAwait(false);
        }
    }

    public ISet<Identifier> Diff(ReadOnlySelectiveView from, ReadOnlySelectiveView to) => Diff(from.State, to.State);

    public IEnumerable<Identifier> Diff(ReadOnlySelectiveView from, ReadOnlySelectiveView to, ReferenceConstraints constraints, ReferenceConstraints additionalConstraints)
    {
        // The two constraint sets are combined with | before both states are filtered the same
        // way.
        var selected = constraints | additionalConstraints;
        return Diff(ReadOnlySelectiveView.Select(from.State, selected), ReadOnlySelectiveView.Select(to.State, selected));
    }

    private static ISet<Identifier> Diff(ModelState from, ModelState to)
    {
        var result = new HashSet<Identifier>();
        // Every identifier held by either state is compared with Equals.
        foreach (var id in from.Objects.Keys.Union(to.Objects.Keys))
        {
            if (!Equals(from.GetObject(id), to.GetObject(id)))
            {
                result.Add(id);
            }
        }

        foreach (var source in from.OutReferences.Keys.Union(to.OutReferences.Keys))
        {
            // A source counts as changed when its out-references differ as sets; order and repeats
            // are ignored.
            if (!new HashSet<IntermediateReference>(from.GetOut(source)).SetEquals(to.GetOut(source)))
            {
                result.Add(source);
            }
        }

        return result;
    }

    public void Clear()
    {
        lock (_lock)
        {
            // Only the empty model survives. Views on other revisions can no longer resolve them
            // afterwards.
            var empty = _revisions[EmptyModel];
            _revisions.Clear();
            _revisions.Add(EmptyModel, empty);
        }
    }

    public void Dispose()
    {
        Clear();
    }
}

/// <summary>
/// Creates repositories for a metamodel.
/// </summary>
public static class IntermediateRepositoryFactory
{
    /// <summary>
    /// The metamodel name becomes the repository's Name.
    /// </summary>
    public static IIntermediateRepository CreateIntermediateRepository(string metamodelName) => new IntermediateRepository(metamodelName);
}
