namespace AlraNex.Connect.Common.Mapping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The class for validating the mapping. It contains a list of issues.
    /// </summary>
    public class MappingValidationResult
    {
        /// <summary>
        /// No method removes issues, so once an error is added the result stays invalid.
        /// </summary>
        private readonly List<Error> _issues;

        /// <summary>
        /// Mapping is valid if there are no issues.
        /// </summary>
        public bool IsValid => !_issues.Any();

        public IEnumerable<Error> Errors => _issues;

        public MappingValidationResult()
        {
            _issues = new List<Error>();
        }

        public void AddError(Error error)
        {
            _issues.Add(error);
        }

        public void AddErrors(IEnumerable<Error> errors)
        {
            _issues.AddRange(errors);
        }

        public void AddErrors(MappingValidationResult validationResult)
        {
            _issues.AddRange(validationResult.Errors);
        }

        /// <summary>
        /// Builds one report from all errors, grouped first by ErrorGroup and then by Name. With
        /// useNewline each group starts on a new line; otherwise everything is on one line, groups
        /// are separated by " | " and names by " -".
        /// </summary>
        public string GetErrorMessage(bool useNewline = true)
        {
            // Empty when useNewline is false, so the line-break appends below add nothing in
            // single-line mode.
            var LINE_BREAK = useNewline ? Environment.NewLine : string.Empty;
            var message = new StringBuilder();
            foreach (var grps in Errors.GroupBy(x => x.ErrorGroup))
            {
                // In multi-line mode every group, including the first, gets a leading line break.
                if (useNewline)
                {
                    message.Append(LINE_BREAK);
                }
                else if (message.Length > 0)
                {
                    message.Append(" | ");
                }

                message.Append(GetErrorGroupTitle(grps)).Append(LINE_BREAK);

                foreach (var details in grps.GroupBy(x => x.Name))
                {
                    if (!useNewline && message.Length > 0)
                    {
                        message.Append(" -");
                    }

                    // Errors that share a name are joined with "; ", e.g. "Account: Line:3;
                    // Line:9".
                    var values = string.Join("; ", details.Select(x => x.GetFormatedValue(details.Key)));
                    message.Append($" {details.Key}: {values}").Append(LINE_BREAK);
                }
            }

            return message.ToString();
        }

        private static string GetErrorGroupTitle(IGrouping<ErrorGroup, Error> grp)
        {
            switch (grp.Key)
            {
                case ErrorGroup.MissingObjectType:
                    return nameof(Map.ObjectType) + " rule is missing";
                case ErrorGroup.MissingLinkType:
                    return nameof(Map.LinkField) + " rule is missing";
                case ErrorGroup.ExternalUndefined:
                    return "No rule defined";
                case ErrorGroup.ExternalTypeUndefined:
                    return "ObjectType not found";
                case ErrorGroup.ExternalPropertyUndefined:
                    return "Property name not found";
                case ErrorGroup.ExternalLookupUndefined:
                    return "Lookup value not found";
                case ErrorGroup.ExternalNotValidated:
                    return "Not validated";
                case ErrorGroup.ExternalFieldMissing:
                    return "External field missing";
                default:
                    // Groups without a title of their own show the enum member name.
                    return $"{grp.Key}";
            }
        }


        public record ValueRecord(string Value, int LineNumber);

        /// The different groups of issues
        public enum ErrorGroup
        {
            /// Rule for ObjectType is missing
            MissingObjectType,
            /// Rule for LinkType is missing
            MissingLinkType,
            /// Salesforce object is not defined in the mapping file
            ExternalUndefined,
            /// MyUML object is not defined in the mapping file
            UmlUndefined,
            /// Duplicate definition of external rule
            ExternalPropertyDuplicated,
            /// Duplicate definition of MyUML rule
            UmlPropertyDuplicated,
            /// Salesforce object rule is defined twice
            ExternalRuleDuplicated,
            /// MyUML rule is defined twice
            UmlRuleDuplicated,
            /// Salesforce object type is not defined
            ExternalTypeUndefined,
            /// Salesforce object property is not defined
            ExternalPropertyUndefined,
            /// Salesforce lookup value is not defined
            ExternalLookupUndefined,
            /// Salesforce object is not validated
            ExternalNotValidated,
            /// Missing MyUML diagram type for rule
            MissingUmlDiagramType,
            /// Salesforce object doesnt contain external field
            ExternalFieldMissing,
            /// Rule has no MyUML property at all
            MissingUmlProperty,
            /// Rule has no external property at all
            ItemExternalPropertiesMissing,
            /// Item rule has no external type name
            ItemExternalPropertyTypeNameMissing,
            /// Property given in an obsolete form (e.g. more than once)
            ObsoletedMappingProperty,
            /// External item type or link role is not known to the server
            ItemExternalPropertyTypeMissing,
            /// External field is not a field of the item type
            ItemExternalPropertyNotFound,
            /// External field used in a matching rule is not a lookup
            ItemExternalPropertyIsNotLookup,
            /// Value is not one of the lookup's values
            ItemExternalPropertyIsWrongLookupValue,
            /// Link rule has no link role
            LinkTypeExternalPropertyLinkRoleMissing,
            /// Item type lacks a field export needs
            ExportSpecificPropertyMissing
        }

        /// <summary>
        /// Base type for one reported issue; the report groups issues by ErrorGroup and Name.
        /// </summary>
        public abstract class Error
        {
            public ErrorGroup ErrorGroup { get; }
            /// Name of the salesforce object or MyUML object
            public string Name { get; }
            public abstract string GetFormatedValue(string groupKey);

            protected Error(ErrorGroup errorGroup, string name)
            {
                ErrorGroup = errorGroup;
                Name = name;
            }
        }

        public class ErrorSingle : Error
        {
            private ValueRecord _value;

            public ErrorSingle(ErrorGroup errorGroup, string name, ValueRecord value) : base(errorGroup, name)
            {
                _value = value;
            }

            /// <summary>
            /// When the value equals the name it is grouped under, only the line is shown, e.g.
            /// "Line:12"; otherwise "Foo (Line:12)".
            /// </summary>
            public override string GetFormatedValue(string groupKey)
            {
                return _value.Value == groupKey ? $"Line:{_value.LineNumber}" : $"{_value.Value} (Line:{_value.LineNumber})";
            }
        }

        public class ErrorMulti : Error
        {
            private IEnumerable<ValueRecord> _values;

            public ErrorMulti(ErrorGroup errorGroup, string name, IEnumerable<ValueRecord> values) : base(errorGroup, name)
            {
                _values = values;
            }

            /// <summary>
            /// groupKey is not used here; every value is listed with its line, comma separated.
            /// </summary>
            public override string GetFormatedValue(string groupKey)
            {
                return string.Join(",", _values.Select(x => $"{x.Value} (Line:{x.LineNumber})"));
            }
        }
    }
}
