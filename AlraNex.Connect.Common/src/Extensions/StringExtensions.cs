/*
 * Interns strings in the shared StringPool so equal values reuse one instance; null yields null,
 * or empty when requested.
 */
using CommunityToolkit.HighPerformance.Buffers;

namespace AlraNex.Connect.Common.Extensions;

public static class StringExtensions
{
    public static string? FromStringPool(this string value, bool nullResolvesToEmptyString = false)
    {
        return value == null
            ? nullResolvesToEmptyString ? string.Empty : null
            : StringPool.Shared.GetOrAdd(value);
    }
}
