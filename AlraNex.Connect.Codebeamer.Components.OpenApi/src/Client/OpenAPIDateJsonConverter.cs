using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// A Json converter for type <see cref="DateTime"/> (Date)
    /// </summary>
    public class OpenApiDateJsonConverter : JsonConverter<DateTime>
    {
        /// <summary>
        /// The date-time format
        /// </summary>
        public string Format { get; set; } = "yyyy-MM-dd";

        /// <summary>
        /// The reader
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="typeToConvert"></param>
        /// <param name="options"></param>
        /// <returns>DateTime</returns>
        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Parsing uses DateTime.Parse with the current culture and accepts any form it
            // recognizes, not only Format, so a full date-time string is also read. A JSON null
            // gives a null string, which makes Parse throw.
            return DateTime.Parse(reader.GetString());
        }

        /// <summary>
        /// The writer
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="options"></param>
        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            // Format applies only when writing. A value with a time of day loses it here, so a
            // write followed by a read returns midnight of the same day.
            writer.WriteStringValue(value.ToString(Format));
        }
    }
}
