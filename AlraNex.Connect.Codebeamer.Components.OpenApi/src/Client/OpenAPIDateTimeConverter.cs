using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// Formatter for 'date-time' openapi formats from RFC3339 
    /// see https://xml2rfc.tools.ietf.org/public/rfc/html/rfc3339.html#anchor14
    /// </summary>
    public class OpenApiDateTimeConverter : IsoDateTimeConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenApiDateTimeConverter"/> class.
        /// </summary>
        public OpenApiDateTimeConverter()
        {
            // K writes the offset from the value's Kind: "Z" for UTC, "+hh:mm" for local time, and
            // nothing for Unspecified. FFFFFFF writes the fractional seconds without trailing
            // zeros, so a value in whole seconds is written without them.
            DateTimeFormat = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";
        }
    }
}
