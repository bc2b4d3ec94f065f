using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Connector;

/// <summary>
/// Supplies the allowed values per mapping rule name so rules can be checked against what the
/// tracker actually offers.
/// </summary>
public class CodeBeamerMappingValidator : MappingValidator<int>
{
	public CodeBeamerMappingValidator(CodebeamerApiConnector apiConnector) : base(apiConnector)
	{
	}

	protected override async Task AddValues(Dictionary<string, HashSet<string>> ruleNameValuesDictionary)
	{
		// Dictionary.Add throws on a duplicate key, so a lookup field named like an earlier rule
		// would fail validation setup.
		ruleNameValuesDictionary.Add(Map.ObjectType, ["TrackerItem", "Tracker"]);
		var elements = await _apiConnector.GetItemTypesAsync();
		ruleNameValuesDictionary.Add(
			"TypeName",
			elements.Select(a => a.Value.Name).ToHashSet());
		var lookupFields = await _apiConnector.GetLookupFieldsWithValuesAsync();
		foreach (var kvp in lookupFields)
		{
			ruleNameValuesDictionary.Add(kvp.Key, kvp.Value);
		}
	}
}
