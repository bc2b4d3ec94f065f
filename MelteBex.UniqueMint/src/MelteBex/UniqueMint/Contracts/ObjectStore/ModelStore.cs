using System.Collections.Generic;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.ModelViews;

namespace MelteBex.UniqueMint.Contracts.ObjectStore;

/// <summary>
/// The objects and references a reader collects while reading its source; safe to fill from several threads.
/// </summary>
public sealed class ModelStore
{
    private readonly object _lock = new object();
    private ModelState.Builder _builder;
    private ModelState _snapshot;

    public ModelStore()
        : this(ModelState.Empty)
    {
    }

    internal ModelStore(ModelState state)
    {
        _snapshot = state;
        _builder = state.ToBuilder();
    }

    /// <summary>Inserts the object or replaces the one of the same identifier.</summary>
    public void AddOrUpdate(IIntermediateObject intermediateObject)
    {
        lock (_lock)
        {
            _builder.AddObject(intermediateObject);
            _snapshot = null;
        }
    }

    /// <summary>Adds a reference; an "Owner" reference replaces the current owner.</summary>
    public void AddReference(IntermediateReference reference)
    {
        lock (_lock)
        {
            _builder.AddReference(reference);
            _snapshot = null;
        }
    }

    public void Remove(Identifier identifier)
    {
        lock (_lock)
        {
            _builder.DeleteSubtree(identifier);
            _snapshot = null;
        }
    }

    internal ModelState State
    {
        get
        {
            lock (_lock)
            {
                if (_snapshot == null)
                {
                    _snapshot = _builder.ToImmutable();
                    _builder = _snapshot.ToBuilder();
                }

                return _snapshot;
            }
        }
    }
}
