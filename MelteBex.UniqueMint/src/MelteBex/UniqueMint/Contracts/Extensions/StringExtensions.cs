using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelteBex.UniqueMint.Contracts.Extensions;

/// <summary>
/// Formatting helpers of the intermediate model: joins that skip empty parts, invariant strings and dates.
/// </summary>
public static class StringExtensions
{
    /// <summary>Joins the parts that are neither null nor empty.</summary>
    public static string JoinNonEmpty(string separator, params string[] parts) => (parts ?? Array.Empty<string>()).JoinNonEmpty(separator);

    /// <summary>Joins the parts that are neither null nor empty.</summary>
    public static string JoinNonEmpty(this IEnumerable<string> parts, string separator) => string.Join(separator, parts.Where(p => !string.IsNullOrEmpty(p)));

    /// <summary>The value as text in the invariant culture ("" for null).</summary>
    public static string ToInvariantString<T>(this T value) => Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;

    /// <summary>A date written in a model ("o" round-trip or another invariant form); empty or unreadable text gives <see cref="DateTime.MinValue"/>.</summary>
    public static DateTime ToDate(this string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return DateTime.MinValue;
        }

        return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var date) ? date : DateTime.MinValue;
    }

    /// <summary>A date as UTC text "yyyy-MM-ddTHH:mm:ssZ", the form of the element metadata dates; a date without zone counts as UTC.</summary>
    public static string ToUTCDateString(this string value)
    {
        var date = value.ToDate();
        return (date.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(date, DateTimeKind.Utc) : date.ToUniversalTime())
            .ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
    }
}
