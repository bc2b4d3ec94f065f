using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace MelteBex.UniqueMint.Adapter.ReadEaDB.TransactionBuilder;

/// <summary>
/// Turns the changes between two revisions converted to EA rows into inserts, updates and deletes (owners first, what they own
/// deleted first), asks the writer's <see cref="EaDbWriterBase.ConfirmChangesHandler"/> and, when it agrees, lets the writer run them.
/// </summary>
public class EaDbTransactionCoordinator : TransactionCoordinatorBase
{
    private readonly UmlEaDbWriter _writer;

    public EaDbTransactionCoordinator(IModelReader sourceModel, IModelReader targetModel, UmlEaDbWriter writer)
        : base(sourceModel, targetModel)
    {
        _writer = writer;
    }

    public override ISet<Identifier> Write(IEnumerable<Identifier> identifiers, SaveOptions saveOptions)
    {
        var container = Prepare(identifiers.ToList(), out var unresolved);
        var tasks = container.AllTasks.Where(t => t.CommandType != TaskType.Unchanged).ToList();
        if (_writer.ConfirmChanges(container.UpdateTasks.ToList(), container.CreateTasks.ToList(), container.DeleteTasks.ToList()))
        {
            _writer.Execute(tasks, saveOptions);
        }

        return unresolved;
    }

    /// <summary>An update writes the whole row: the task carries the current object and all its references.</summary>
    protected override IEnumerable<IWriteTask> GetUpdateTasks(IIntermediateObject updatedObject, IEnumerable<IntermediateProperty> modifiedProperties,
        List<IntermediateReference> references, Identifier ownerOfUpdatedObject, HashSet<IntermediateReference> currentReferences,
        IIntermediateObject oldObject, HashSet<IntermediateReference> oldReferences, Identifier ownerOfOldObject)
    {
        return base.GetUpdateTasks(updatedObject, modifiedProperties, references, ownerOfUpdatedObject, currentReferences, oldObject, oldReferences, ownerOfOldObject)
            .Select(task => task.CommandType == TaskType.Update
                ? new ElementWriteTask(TaskType.Update, updatedObject.Identifier, updatedObject.MetaInfo, updatedObject, currentReferences, ownerOfUpdatedObject)
                : task)
            .ToList();
    }
}
