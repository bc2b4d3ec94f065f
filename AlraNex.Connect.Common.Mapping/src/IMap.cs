/*
 * Declares a mapping: its options, four MappingRule lists, lookups that return MappingFromResult
 * or MappingToResult for intermediate objects, references or link types with stereotypes,
 * validation calls returning MappingValidationResult, and output as an XML string.
 */
using System.Collections.Generic;

using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;

namespace AlraNex.Connect.Common.Mapping
{
	public interface IMap
	{
		IMappingOptions MappingOptions { get; }
		List<MappingRule> ElementRules { get; }
		List<MappingRule> LinkRules { get; }
		List<MappingRule> DiagramRules { get; }
		List<MappingRule> MappingRules { get; }

		void ExtendMatchingRulesByExternalMyUmlType();
		MappingFromResult GetMappingFromMyUmlLink(string objectType, List<string> stereotypes);
		MappingFromResult GetMappingFromMyUml(IModelReader sourceRepository, IReadOnlyIntermediateObject io);
		MappingToResult GetMappingToMyUmlLink(IntermediateReference ir);
		MappingToResult GetMappingToMyUml(IReadOnlyIntermediateObject io);
		/// <summary>
		/// Overload whose flag lets the caller ask for the MyUml type to be ignored.
		/// </summary>
		MappingToResult GetMappingToMyUml(IReadOnlyIntermediateObject io, bool ignoreMyUmlType);

		/// <summary>
		/// Callers that omit the flag get the non-export check, since it defaults to false.
		/// </summary>
		MappingValidationResult ValidateMappingAssignments(bool isExportMapping = false);
		MappingValidationResult ValidateInternalTypes();
		/// <summary>
		/// External type checks need a caller-supplied IExternalRuleValidator.
		/// </summary>
		MappingValidationResult ValidateExternalTypes(bool isExportMapping, IExternalRuleValidator externalTypeValidator);
		string ToXmlString();
	}
}
