/*
 * Holds a mapping, a source model reader and a cancellation token for mapping converters, and
 * provides static helpers that pack type and trace data into delimited strings and unpack them
 * again. The helpers come in format/parse pairs that share private separator characters, so each
 * parse method reads only what its matching format method writes. GetTraceTags picks out tags
 * whose names begin with the same trace prefix that FormatConnectorTraceTagName writes.
 */
using AlraNex.Connect.Common.ApiConnector;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AlraNex.Connect.Common.Mapping.Converter
{
    public abstract class MappingConverter : ConverterBase, IMappingConverter
    {
        protected static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        protected static readonly NLog.Logger _dataLogger = NLog.LogManager.GetLogger("MappingConverterData");
        protected const char RunStateSeparator = '\u00A0';
        private const string ConverterDataFileLoggingTargetName = "ConverterDataFile";

        protected const string UmlTypeStereotypesTagName = "umlTypeStereotypes";

        protected readonly IMap _map;
        protected readonly bool _isDataLoggerTargetActive;
        protected readonly CancellationToken _cancellationToken;

        private const char _traceTagLines = '\u001E';
        private const char _traceSubLine = '\u001F';
        private const char _hashTypeSeparator = ';';

        public MappingConverter(IMap map, IModelReader sourceRepository, CancellationToken cancellationToken) : base(sourceRepository)
        {
            _map = map;

            // The check runs once, at construction. A null NLog configuration gives false.
            _isDataLoggerTargetActive = NLog.LogManager.Configuration?.ConfiguredNamedTargets.Any(x => x.Name.Equals(ConverterDataFileLoggingTargetName)) ?? false;

            _cancellationToken = cancellationToken;
        }

        public IMap GetMapping() => _map;

        public static string FormatHashTypeValue(string typeName, Identifier typeId, string typeReferenceGroupName)
        {
            // Example: name "Order", an identifier that converts to "X" and group "G" give
            // "Order;X;G", which ParseHashTypeValue splits back into the same three fields.
            string returnValue = typeName + _hashTypeSeparator + (string)typeId + _hashTypeSeparator + typeReferenceGroupName;
            return returnValue;
        }

        public static bool ParseHashTypeValue(string value, out string typeName, out Identifier typeId, out string typeReferenceGroupName)
        {
            string[] parts = value.Split(_hashTypeSeparator);

            // At least a name and an identifier are needed. A value with no group, such as "A;B",
            // yields an empty group name, and any fields after the third are ignored.
            if (parts.Length > 1)
            {
                typeName = parts[0];

                typeId = parts[1];

                typeReferenceGroupName = parts.Length > 2 ? parts[2] : "";

                return true;
            }
            else
            {
                // On failure, for example with a value that has no ';', every out value is null.
                typeId = typeName = typeReferenceGroupName = null;
                return false;
            }
        }

        public static IEnumerable<IIntermediateTag> GetTraceTags(IReadOnlyIntermediateObject objectToBeConverted)
        {
            // The match is ordinal and includes the separator after "Trace", so a tag named
            // plainly "Trace" or "Traced" is not returned.
            return objectToBeConverted.Tags.Where(x => x.Name.StartsWith("Trace" + _traceTagLines, StringComparison.Ordinal));
        }

        #region see also ConnectorLinkEnd.TaggedValues.TraceValue
        public static string FormatConnectorTraceTagName(AllUmlTypes umlType,
                                                         List<string> stereotypes,
                                                         string targetObjectGuid,
                                                         string aggregationKind)
        {
            //For stereotype names we use _traceSubLine as separator and not a comma or white spase, becaue these may occurr in stereotype names
            string returnValue = "Trace" + _traceTagLines + umlType.ToStringFast() + _traceTagLines + string.Join(_traceSubLine, stereotypes) + _traceTagLines + targetObjectGuid + _traceTagLines + aggregationKind;

            return returnValue;
        }

        public static bool ParseConnectorTraceTagName(string value, out string umlType, out List<string> stereotypes, out string targetObjectGuid, out string aggregationKind)
        {
            // parts[0] holds the "Trace" prefix and is not checked here.
            string[] parts = value.Split(_traceTagLines);

            // Five fields are required: prefix, UML type, stereotypes, target GUID and aggregation
            // kind. Extra fields are ignored.
            if (parts.Length > 4)
            {
                umlType = parts[1];
                // An empty stereotype list formats to an empty field, and RemoveEmptyEntries turns
                // that field back into an empty list.
                stereotypes = parts[2].Split(_traceSubLine, StringSplitOptions.RemoveEmptyEntries).ToList();
                targetObjectGuid = parts[3];
                aggregationKind = parts[4];

                return true;
            }
            else
            {
                umlType = targetObjectGuid = aggregationKind = null;
                stereotypes = null;

                return false;
            }
        }
        #endregion see also ConnectorLinkEnd.TaggedValues.TraceValue
    }
}
