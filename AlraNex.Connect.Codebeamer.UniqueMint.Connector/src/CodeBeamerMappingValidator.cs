/*
 * Validates mapping rules for the tracker connector by giving the base validator an external rule
 * validator built from the connector's item types and lookup fields with values.
 */
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Connector;

public class CodeBeamerMappingValidator : MappingValidator<int>
{
	public CodeBeamerMappingValidator(CodebeamerApiConnector apiConnector) : base(apiConnector)
	{
	}

	protected override async Task<ExternalRuleValidator<int>> GetExternalRuleValidatorAsync(CancellationToken cancellationToken = default)
	{
		// Besides the tracker's item types, a rule may name the object types themselves.
		var validator = new ExternalRuleValidator<int>(
			await _apiConnector.GetItemTypesAsync(cancellationToken),
			await _apiConnector.GetLookupFieldsWithValuesAsync(cancellationToken));
		validator.AddSupportedType("TrackerItem");
		validator.AddSupportedType("Tracker");
		return validator;
	}
}
