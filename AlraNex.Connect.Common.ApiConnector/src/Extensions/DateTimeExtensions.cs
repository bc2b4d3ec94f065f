/*
 * Converts between strings and DateTime for UTC timestamps in the ISO-8601 round-trip format, and
 * also offers a lenient parser.
 */
using System.Globalization;

namespace AlraNex.Connect.Common.ApiConnector.Extensions;

public static class DateTimeExtensions
{
    public static DateTime? ToUtcDateTime(this string? value)
    {
        if (string.IsNullOrEmpty(value))
            return null;

        if (DateTime.TryParseExact(value,
            @"o",                           // ISO-8601 mit Zeitzonen-Info
            null,
            DateTimeStyles.AdjustToUniversal,
            out var dt))
        {
            return dt;
        }

        return null;
    }

    public static string ToUtcDateTimeString(this DateTime value)
    {
        // DateTime.MinValue stands for no date and gives an empty string.
        if (value > DateTime.MinValue)
        {
            if (value.Kind != DateTimeKind.Utc)
            {
                // Local and Unspecified kinds are both treated as local time here.
                value = value.ToUniversalTime();
            }
            return value.ToString("o");
        }

        return string.Empty;
    }

    public static DateTime? TryConvertToDateTime(this string? dateTimeValue)
    {

        // Tries the current culture first, then the invariant one; null or unparseable input fails
        // both and gives null.
        if (DateTime.TryParse(dateTimeValue, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal, out DateTime result) || DateTime.TryParse(dateTimeValue, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out result))
        {
            return result;
        }

        return null;
    }
}
