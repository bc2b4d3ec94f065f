using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// Formatter for 'date' openapi formats ss from full-date section of RFC3339 
    /// see https://xml2rfc.tools.ietf.org/public/rfc/html/rfc3339.html#anchor14
    /// </summary>
    public class OpenApiDateConverter : IsoDateTimeConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenApiDateConverter"/> class.
        /// </summary>
        public OpenApiDateConverter()
        {
            // Only the calendar date is written, so any time of day or offset in the value is
            // dropped on serialization. A value at 14:30 is written with just year, month and day.
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
