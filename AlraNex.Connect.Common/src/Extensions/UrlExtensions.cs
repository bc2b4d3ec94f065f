/*
 * Adds or removes trailing path segments on a URL string, using Flurl's Url to parse and rebuild
 * the path. The string overload of EnsureUrlEndsWith splits a path into segments and passes them
 * to the segment-array version. The params overloads add a trailing slash by default. Segments are
 * compared ignoring case, and only an exact match of the last segments counts; a partial overlap
 * does not.
 */
using Flurl;

namespace AlraNex.Connect.Common.Extensions;

public static class UrlExtensions
{
    /// <summary>
    /// Makes sure that an url ends with the segments provided, when already given do not append again.
    /// </summary>
    public static string EnsureUrlEndsWith(this string urlValue, string appendPath)
    {
        // A null, empty or whitespace path returns the input unchanged, without parsing it and
        // without adding a slash.
        if (string.IsNullOrWhiteSpace(appendPath))
        {
            return urlValue;
        }

        // Example: "/v1/ items/" splits into "", "v1", " items" and "", which becomes ["v1",
        // "items"] after blanks are dropped and the rest trimmed.
        var segments = appendPath.Split("/")
                                 .Where(s => !string.IsNullOrWhiteSpace(s))
                                 .Select(s => s.Trim())
                                 .ToArray();

        return EnsureUrlEndsWith(urlValue, true, segments);

    }
    public static string EnsureUrlEndsWith(this string urlText, params string[] segments) => EnsureUrlEndsWith(urlText, true, segments);

    /// <summary>
    /// Makes sure that an url ends with the segments provided, when already given do not append again.
    /// </summary>
    public static string EnsureUrlEndsWith(this string urlText, bool addSlashToResultUrl, params string[] segments)
    {
        Url urlObject = Url.Parse(urlText);

        if (segments.Length > 0)
        {
            // The last N segments are compared ignoring case; for path a/V1 and segment "v1" this
            // matches, so nothing is appended and "V1" keeps its case.
            if (urlObject.PathSegments.TakeLast(segments.Length).SequenceEqual(segments, StringComparer.OrdinalIgnoreCase))
            {
                // On a match, the path is only rebuilt from its existing segments.
                var currentValues = urlObject.PathSegments.ToArray();
                urlObject.PathSegments.Clear();
                foreach (var seg in currentValues)
                {
                    urlObject.AppendPathSegment(seg, false);
                }
            }
            else
            {
                // Overlap is not handled: path a/b with segments b and c gives a/b/b/c. Segments
                // that are blank after trimming are skipped.
                foreach (var seg in segments)
                {
                    var toAppend = seg.Trim();

                    if (toAppend.Length > 0)
                    {
                        urlObject.AppendPathSegment(toAppend, false);
                    }
                }
            }
        }
        // Here the slash is appended without checking, while EnsureUrlNotEndsWith checks first.
        return addSlashToResultUrl ? urlObject.ToString() + "/" : urlObject.ToString();

    }

    /// <summary>
    /// Makes sure that an url not ends with the segments.
    /// </summary>
    public static string EnsureUrlNotEndsWith(this string urlText, params string[] segments) => EnsureUrlNotEndsWith(urlText, true, segments);

    /// <summary>
    /// Makes sure that an url ends not with the segments provided, when already given remove it..
    /// </summary>
    public static string EnsureUrlNotEndsWith(this string urlText, bool addSlashToResultUrl, params string[] segmentsToRemove)
    {
        Url urlObject = Url.Parse(urlText);

        if (segmentsToRemove.Length > 0)
        {
            // If more segments are given than the path has, TakeLast yields fewer items,
            // SequenceEqual fails and nothing is removed.
            if (urlObject.PathSegments.TakeLast(segmentsToRemove.Length).SequenceEqual(segmentsToRemove, StringComparer.OrdinalIgnoreCase))
            {
                var numSegments = urlObject.PathSegments.Count;
                var currentValues = urlObject.PathSegments.ToArray();
                urlObject.PathSegments.Clear();

                // Example: path a/b/c minus b and c leaves 3 - 2 = 1 segment, which is a; a match
                // on the whole path leaves an empty path.
                var newNumSegments = numSegments - segmentsToRemove.Length;
                if (newNumSegments > 0)
                {
                    foreach (var seg in currentValues.Take(newNumSegments))
                    {
                        urlObject.AppendPathSegment(seg, false);
                    }
                }
            }
        }

        var urlCombined = urlObject.ToString();
        // The trailing slash is normalized: it is added if missing, or one slash is removed when
        // it is not wanted.
        if (addSlashToResultUrl)
        {
            if (!urlCombined.EndsWith("/"))
            {
                urlCombined += "/";
            }
        }
        else
        {
            if (urlCombined.EndsWith("/"))
            {
                urlCombined = urlCombined.Remove(urlCombined.Length - 1);
            }
        }

        return urlCombined;

    }
}
