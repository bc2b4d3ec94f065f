/*
 * Declares the contracts for wrappers around an external model. A mapping validator checks a map
 * asynchronously and wraps the outcome in a result, and is disposable. The external wrapper
 * extends the base wrapper with loading a model into an intermediate repository, taking changes
 * from a facade, integrity checking, a loaded item count and a sync result. A generic variant adds
 * conversion between the external side's id type and internal Guid strings.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static AlraNex.Connect.Common.Connector.Contract.ImportIntegrityCheck;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Mapping;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Facade;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public interface IMappingValidator : IDisposable
    {
        Task<Result<MappingValidationResult>> ValidateMappingAsync(Map mapping, bool isExportMapping, CancellationToken cancellationToken = default);
    }

    public interface IExternalWrapper : IWrapperBase
    {
        void LoadModel(bool isExportMapping, IIntermediateRepository repository);
        Task LoadModelAsync(bool isExportMapping, IIntermediateRepository repository);
        void TakeChangesFrom(IUniqueMintFacade eaFacade, bool diagramsOnly);
        /// <summary>
        /// The progress bar scope defaults to null, so callers may omit it.
        /// </summary>
        Task TakeChangesFromAsync(IUniqueMintFacade eaFacade, bool diagramsOnly, IExtendedProgressBarScope progressBar = null);
        IMap Mapping { get; }
        IEnumerable<ProblemRecord> IntegrityCheck(IUniqueMintFacade eaFacade);
        int LoadedItems { get; }
        ExternalSyncResult SynchronisationResult { get; }
    }

    public interface IExternalWrapper<TExternalId> : IExternalWrapper
    {
        /// <summary>
        /// Converts external Id to internal Guid string
        /// </summary>
        /// <param name="externalId">External Id</param>
        string ExternalIdToInternal(TExternalId externalId);

        /// <summary>
        /// Converts internal Guid to external ID
        /// </summary>
        /// <param name="eaGuid">Guid</param>
        TExternalId InternalIdToExternal(string eaGuid);
    }
}
