/*
 * Provides the shared base for wrappers that hold an intermediate repository and a lazily built
 * facade over a model view. A subclass must set the model view before Facade is first read, or
 * GetFacade throws. ConfirmChangesHandler records the ids of write tasks in Changes, filing
 * interface-typed tasks under Changes.Diagrams, logs them and returns _saveEnabled as its answer.
 * ClearModel disposes the source connection, clears and drops the repository and facade, and
 * forces garbage collection, while Dispose releases only the progress reporter.
 */
using System.Data.Common;
using MelteBex.UniqueMint.Facade;
using MelteBex.UniqueMint;
using NLog;
using System.Threading;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;
using System.Collections.Generic;

namespace AlraNex.Connect.Common.Connector.Contract
{
    /// <summary>
    /// Main class to access ea repository model and work on those
    /// </summary>
    public abstract class WrapperBase : IWrapperBase
    {
        /// <summary>
        /// Message for the exception GetFacade throws while no model view is set.
        /// </summary>
        public const string ERRORMESSAGE_LOADMODEL = "Run method 'LoadModel' first before you can use Facade property";

        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        protected static readonly Logger _changeLogger = LogManager.GetLogger("ChangeLogger");
        /// <summary>
        /// Set once in the constructor and true only when the logging configuration has a target
        /// named ChangeLogFile; it gates the detailed change log in ConfirmChangesHandler.
        /// </summary>
        protected readonly bool _isChangeLogTargetActive;
        protected readonly CancellationToken _cancellationToken;

        private IIntermediateRepository _repository;
        private bool _disposed = false;
        /// <summary>
        /// Returned by ConfirmChangesHandler; while it is false and the change log target is
        /// active, every write task is logged under an Export heading.
        /// </summary>
        protected bool _saveEnabled;

        protected IModelView _modelView;
        /// <summary>
        /// Lazy with the default mode runs GetFacade once and caches its result, and also caches an
        /// exception it throws, so a read before the model view is set keeps failing for this Lazy
        /// instance.
        /// </summary>
        protected Lazy<IUniqueMintFacade> _lazyUniqueMintFacade;
        protected string _trackerPackageGuid;
        protected DbConnection _repositorySourceConnection;
        public DbConnection RepositorySourceConnection => _repositorySourceConnection;

        private Changes _changes = new Changes();
        public Changes Changes { get => _changes; private set => _changes = value; }
        public IUniqueMintFacade Facade => _lazyUniqueMintFacade.Value;

        public IIntermediateRepository Repository => _repository;
        private bool _isLoaded;
        public bool IsLoaded { get => _isLoaded; protected set => _isLoaded = value; }

        protected readonly IExtendedProgressBarScope _progressBarScope;
        protected readonly ConnectorProgress _connectorProgress;

        public WrapperBase(string trackerPackageGuid, IExtendedProgressBarScope progressBarScope, CancellationToken cancellationToken)
        {
            _trackerPackageGuid = trackerPackageGuid ?? throw new ArgumentNullException(nameof(trackerPackageGuid));

            // Null was already rejected above, so this only throws for an empty string, with the
            // parameter name as the message.
            if (string.IsNullOrEmpty(trackerPackageGuid))
            {
                throw new ArgumentException(nameof(trackerPackageGuid));
            }

            // Deferred because GetFacade needs _modelView, which the constructor does not set.
            _lazyUniqueMintFacade = new Lazy<IUniqueMintFacade>(() => GetFacade());
            // Every wrapper starts with a fresh repository of the MyUml kind; ReplaceRepository
            // can swap it later.
            _repository = IntermediateRepositoryFactory.CreateIntermediateRepository("MyUml");
            // A missing logging configuration yields false, so the change log stays off.
            _isChangeLogTargetActive = LogManager.Configuration?.ConfiguredNamedTargets.Any(x => x.Name.Equals("ChangeLogFile")) ?? false;

            _progressBarScope = progressBarScope;
            _connectorProgress = new ConnectorProgress(_progressBarScope);
            _cancellationToken = cancellationToken;
        }

        public Progress<IConnectorProgress> LoadProgress => _connectorProgress.ProgressCallback;

        public void Save()
        {
            // Public saves always pass true to the subclass overload.
            Save(true);
        }

        protected abstract void Save(bool saveEnabled);

        public async Task SaveAsync()
        {
            // Runs the subclass overload on the thread pool with saving enabled; Task.Run unwraps
            // the returned task, so the await ends when that save finishes.
            await Task.Run(() => SaveAsync(true));
        }

        protected abstract Task SaveAsync(bool saveEnabled);

        public virtual void ClearModel()
        {
            try
            {
                // The connection is disposed before the repository is cleared; an exception from
                // either is logged and does not stop the reset below.
                _repositorySourceConnection?.Dispose();
                _repository?.Clear();
                _logger.Debug($"Repository cleared");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Clearing of UM Repository failed.");
            }
            _logger.Debug($"Resetting variables");
            // The reset runs even after a failed clear, so the wrapper ends with empty changes and
            // no repository, view or facade.
            Changes = new Changes();
            _modelView = null;
            _lazyUniqueMintFacade = null;
            _repository = null;

            _logger.Debug("Garbage-collection");
            // Collect, wait for finalizers, then collect again so objects released by finalizers
            // are reclaimed as well.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.WaitForFullGCComplete();
            GC.Collect();
            _logger.Debug("Garbage-collection done");
        }

        protected virtual IUniqueMintFacade GetFacade()
        {
            if (_modelView == null)
            {
                throw new NotInitializedException(ERRORMESSAGE_LOADMODEL);
            }

            return UniqueMintFacadeFactory.CreateFacade(_modelView, false);
        }

        /// <summary>
        /// Partitions tasks by the UML type of their meta info: interfaces go to one list,
        /// everything else to the other, each keeping input order.
        /// </summary>
        private void SplitInterfacesFromOtherTasks(IEnumerable<IWriteTask> targetUpdateTasks, out List<IWriteTask> otherUpdateTasks, out List<IWriteTask> interfaceUpdateTasks)
        {
            interfaceUpdateTasks = new List<IWriteTask>();
            otherUpdateTasks = new List<IWriteTask>();
            foreach (var x in targetUpdateTasks)
            {
                if (x.MetaInfo.GetUmlType() == UmlTypes.Interface)
                {
                    interfaceUpdateTasks.Add(x);
                }
                else
                {
                    otherUpdateTasks.Add(x);
                }
            }
        }

        protected virtual bool ConfirmChangesHandler(IEnumerable<IWriteTask> updateTasks, IEnumerable<IWriteTask> createTasks, IEnumerable<IWriteTask> deleteTasks)
        {
            // Interface tasks count as diagram changes and the rest as element changes; for
            // example, three updates of which one is an interface give Updated two ids and
            // Diagrams.Updated one.
            SplitInterfacesFromOtherTasks(updateTasks, out List<IWriteTask> updateTasksWithoutInterfaces, out List<IWriteTask> updateInterfaces);
            SplitInterfacesFromOtherTasks(createTasks, out List<IWriteTask> createTasksWithoutInterfaces, out List<IWriteTask> createInterfaces);
            SplitInterfacesFromOtherTasks(deleteTasks, out List<IWriteTask> deleteTasksWithoutInterfaces, out List<IWriteTask> deleteInterfaces);

            // ToHashSet collapses duplicate ids, so these sets hold distinct objects rather than
            // tasks.
            Changes.Updated = updateTasksWithoutInterfaces.Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            Changes.Created = createTasksWithoutInterfaces.Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            Changes.Deleted = deleteTasksWithoutInterfaces.Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            _logger.Info($"UpdateCount: {Changes.UpdateCount}, CreateCount: {Changes.CreateCount}, DeleteCount: {Changes.DeleteCount}");

            Changes.Diagrams.Updated = updateInterfaces.Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            Changes.Diagrams.Created = createInterfaces.Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            Changes.Diagrams.Deleted = deleteInterfaces.Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            _logger.Info($"Updated Diagrams: {string.Join(",", Changes.Diagrams.Updated)}");
            _logger.Info($"Created Diagrams: {string.Join(",", Changes.Diagrams.Created)}");
            _logger.Info($"Deleted Diagrams: {string.Join(",", Changes.Diagrams.Deleted)}");

            // Per-task logging uses the unsplit lists, interfaces included, and runs only when the
            // target is configured and saving is disabled.
            if (_isChangeLogTargetActive)
            {
                if(!_saveEnabled)
                {
                    _changeLogger.Info("=============== Export ===============");
                    _changeLogger.Info("TrackerPackageGuid: " + _trackerPackageGuid);
                    foreach (var task in updateTasks)
                    {
                        _changeLogger.Debug(WriteTaskToString(task));
                    }
                    foreach (var task in createTasks)
                    {
                        _changeLogger.Debug(WriteTaskToString(task));
                    }
                    foreach (var task in deleteTasks)
                    {
                        _changeLogger.Debug(WriteTaskToString(task));
                    }
                    _changeLogger.Info($"UpdateCount: {Changes.UpdateCount}, CreateCount: {Changes.CreateCount}, DeleteCount: {Changes.DeleteCount}");
                    _changeLogger.Info($"UpdatedDiagramCount: {Changes.Diagrams.Updated.Count}, CreatedDiagramsCount: {Changes.Diagrams.Created.Count}, DeletedDiagramsCount: {Changes.Diagrams.Deleted.Count}");
                }
            }

            return _saveEnabled;
        }

        protected void ReplaceRepository(IIntermediateRepository repository)
        {
            // Swaps the reference without clearing the previous repository.
            _repository = repository;
        }

        protected string WriteTaskToString(IWriteTask task)
        {
            // Formats one task as a single line: command type, name='value' properties, references
            // with target and group name, both guids and meta info.
            return $"CommandType={task.CommandType}; Properties:[{string.Join(",", task.GetIntermediateProperties().Select(p => p.Name + "='" + p.Value + "'"))}]; References:[{string.Join(",", task.IntermediateReferences.Select(r => $"{{Target={r.Target}, GroupName={r.GroupName}}}"))}]; Guid={task.IntermediateObjectGuid}; OwnerGuid={task.IntermediateObjectOwnerGuid}; MetaInfo:[{task.MetaInfo}]";
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so the progress reporter is disposed once.
            if (_disposed)
                return;

            if (disposing)
            {
                // Only the progress reporter is released here; the repository and connection are
                // handled by ClearModel.
                _connectorProgress.Dispose();
            }
            _disposed = true;
        }

    }
}
