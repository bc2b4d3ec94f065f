/*
 * Shared string and char constants for the names of mapping properties, element features and
 * special values. Names that start with "#" form a separate set of values next to the plain names.
 */
namespace AlraNex.Connect.Common.Mapping
{
	public class StringConstants
	{
		#region Constants

		public const string ImportedValues = "ImportedValues";

		public const string HashType = "#Type";

		public const string HashVisibleOn = "#VisibleOn";

		public const string LowerBound = "LowerBound";
		public const string HashLowerValue = "#LowerValue";

		public const string UpperBound = "UpperBound";
		public const string HashUpperValue = "#UpperValue";

		public const string DefaultValue = "DefaultValue";
		public const string HashDefaultValue = "#DefaultValue";

        public const string HashAggregation = "#Aggregation";
        public const string HashComposition = "#Composition";

        public const string HashRunStates = "#RunStates";
        public const string HashAny = "#Any";
        public const string HashNone = "#None";

        /// <summary>
        /// A char rather than a string, so it can be passed directly to char-based Split calls.
        /// </summary>
        public const char NameGuidSeparator = ';';

        #endregion Constants

        public const string UmlType = "UmlType";
		public const string TrueString = "true";

		#region Element Features
		public const string SourceConnectorEnd = "SourceConnectorEnd";
        public const string TargetConnectorEnd = "TargetConnectorEnd";
        public const string IsConnectorEnd = "IsConnectorEnd";
        public const string IsSurrogate = "IsSurrogate";
        public const string IsVirtual = "IsVirtual";
        public const string model_guid = "model_guid";
        public const string Pos = "Pos";
        public const string Ordinal = "Ordinal";
        public const string Elementfeature = "elementfeature";
        /// <summary>
        /// These names contain "::", so PropertyItem.ParseMyUmlName treats them as tagged values
        /// with an empty namespace.
        /// </summary>
        public const string ElementfeatureStartGuid = "elementfeature::StartGuid";
        public const string ElementfeatureEndGuid = "elementfeature::EndGuid";
        #endregion Element Features

        public const string DiagramType = "Diagram_Type";
    }
}
