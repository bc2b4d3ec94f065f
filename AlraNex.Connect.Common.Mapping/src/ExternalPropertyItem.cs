/*
 * Holds one mapping property read from an XML element's name, value and reverseDirection
 * attributes, or filled through XML serialization. A value starting with "=IS:" or "=HAS:" carries
 * a comma-separated list. GetMultiValue splits such a value into trimmed, non-empty entries and
 * reports which prefix it had, while SetMultiValue and FormatMultiValue rebuild the prefixed text
 * from an operation and a list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace AlraNex.Connect.Common.Mapping
{
    [DebuggerDisplay( "{ToString(),nq} ({LineNumber},{LinePosition})" )]
    public class ExternalPropertyItem : XmlLineInfo
    {
        private const string NameAttribute = "name";
        private const string ValueAttribute = "value";
        private const string ReverseDirectionAttribute = "reverseDirection";
        private string _name;
        private string _value;

        private string _reverseDirection;

        public ExternalPropertyItem()
            : base( null )
        {

        }

        public ExternalPropertyItem( XElement element )
            : base( element )
        {
            // A missing element or attribute leaves Name and Value as empty strings, but
            // ReverseDirection stays null when its attribute is absent.
            Name = element?.Attribute( NameAttribute )?.Value ?? "";
            Value = element?.Attribute( ValueAttribute )?.Value ?? "";
            ReverseDirection = element?.Attribute( ReverseDirectionAttribute )?.Value;
        }

        [XmlAttribute( "name" )]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        [XmlAttribute( "value" )]
        public string Value
        {
            get => _value;
            set => _value = value;
        }

        [XmlAttribute( "reverseDirection" )]
        public string ReverseDirection
        {
            get => _reverseDirection;
            set => _reverseDirection = value;
        }

        /// <summary>
        /// Only the exact, case-sensitive text "true" counts, so "True" or "1" give false.
        /// </summary>
        [XmlIgnore]
        public bool IsReverseDirection => ReverseDirection == "true";

        public override string ToString()
        {
            return Name + "=" + Value + ( IsReverseDirection ? ", ReverseDirection" : "" );
        }


        internal static readonly string Separator = ",";

        internal const string IsPrefix = "=IS:";
        internal const string HasPrefix = "=HAS:";

        public enum MultiValueOperation
        {
            None,
            Is,
            Has
        }

        /// <summary>
        /// Example: Value "=IS: a, ,b" yields "a" and "b" with Is, while "x,y" has no prefix and
        /// yields the single entry "x,y" with None. A null Value yields one null entry.
        /// </summary>
        public IEnumerable<string> GetMultiValue( out MultiValueOperation operation )
        {
            if ( Value != null )
            {
                if ( Value.StartsWith( IsPrefix ) )
                {
                    operation = MultiValueOperation.Is;
                    return Value.Substring( IsPrefix.Length )
                            .Split( [Separator], StringSplitOptions.None ).Select( s => s.Trim() ).Where( s => s.Length > 0 );
                }
                else if ( Value.StartsWith( HasPrefix ) )
                {
                    operation = MultiValueOperation.Has;
                    return Value.Substring( HasPrefix.Length )
                            .Split( [Separator], StringSplitOptions.None ).Select( s => s.Trim() ).Where( s => s.Length > 0 );
                }
            }
            operation = MultiValueOperation.None;
            return [Value];
        }

        public bool IsMultiValue => Value != null && ( Value.StartsWith( IsPrefix ) || Value.StartsWith( HasPrefix ) );

        public void SetMultiValue( MultiValueOperation operation, IEnumerable<string> values )
        {
            // With None no prefix is written, so a list stored this way reads back later as one
            // unsplit value.
            Value = FormatMultiValue( operation, values );
        }

        internal static IEnumerable<string> ParseValues( string value )
        {
            // Applies the same split, trim and drop-empty rule as GetMultiValue but expects text
            // without a prefix, and value must not be null.
            return value.Split( [Separator], StringSplitOptions.None ).Select( s => s.Trim() ).Where( s => s.Length > 0 );
        }

        public static string FormatMultiValue( MultiValueOperation operation, IEnumerable<string> values )
        {
            var operationText = operation switch
            {
                MultiValueOperation.Is => IsPrefix,
                MultiValueOperation.Has => HasPrefix,
                _ => ""
            };
            // Example: Has with "a" and "b" gives "=HAS:a,b". Entries are neither trimmed nor
            // escaped, so an entry containing a comma reads back as several entries.
            return operationText + string.Join( Separator, values );
        }
    }
}
