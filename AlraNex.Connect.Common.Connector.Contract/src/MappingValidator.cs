using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Common.Connector.Contract
{
    /// <summary>
    /// This class validates the mapping rules on the hierarchy(Only the mapping side rules).
    /// By validating, it can be ensured that the rule has both valid internal and external types.
    /// This validation is different, because it includes the external rule validation.
    /// </summary>
    public abstract class MappingValidator<TExternalId> : IMappingValidator, IDisposable
    {
        private bool isDisposed = false;


        /// <summary>
        /// Initializes a new instance of the <see cref="MappingValidator" /> class.
        /// </summary>
        /// <param name="apiConnector">The API connector.</param>
        public MappingValidator(IApiConnector<TExternalId> apiConnector)
        {
            _apiConnector = apiConnector;
        }

        /// <summary>
        /// Gets the <see cref="IApiConnector" />.
        /// </summary>
        /// <value>
        /// The <see cref="IApiConnector" />.
        /// </value>
        protected readonly IApiConnector<TExternalId> _apiConnector;

        /// <summary>
        /// Deriver can customize the IExternalRuleValidator.
        /// </summary>
        protected abstract Task<ExternalRuleValidator<TExternalId>> GetExternalRuleValidatorAsync(
            CancellationToken cancellationToken = default);

        public virtual async Task<Result<MappingValidationResult>> ValidateMappingAsync(Map mapping, bool isExportMapping, CancellationToken cancellationToken = default)
        {
            // The validator comes fresh from the deriver on each call; the special types and link
            // roles are added to it on every validation.
            var externalRuleValidator = await GetExternalRuleValidatorAsync(cancellationToken);

            // Special entities, that are not present in the received type list from connector.

            // "#None" means no object type
            externalRuleValidator.AddSupportedType("#None");

            // "diagram" means that the item is a diagram, and only valid in export
            externalRuleValidator.AddSupportedType("diagram");

            var result = await _apiConnector.GetAllLinkRolesAsync(cancellationToken);

            // A failed link role fetch is passed on as the error before any mapping check runs, so
            // no partial validation result comes back.
            if (!result.IsOk)
            {
                return Result<MappingValidationResult>.Error(result);
            }

            externalRuleValidator.AddLinkRoles(result.Value);


            // Assignment errors are the base; internal and external type errors are appended to
            // the same result.
            var validationResult = mapping.ValidateMappingAssignments(isExportMapping);
            validationResult.AddErrors(mapping.ValidateInternalTypes());
            validationResult.AddErrors(mapping.ValidateExternalTypes(isExportMapping, externalRuleValidator));

            return Result<MappingValidationResult>.Ok(validationResult);
        }

        #region IDisposable Support

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against disposing the connector twice when Dispose is called repeatedly.
            if (isDisposed) return;

            if (disposing)
            {
                // The validator owns the connector passed to its constructor and disposes it with
                // itself.
                _apiConnector?.Dispose();
            }

            isDisposed = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
