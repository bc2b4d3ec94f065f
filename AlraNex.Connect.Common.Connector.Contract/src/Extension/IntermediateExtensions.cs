/*
 * Checks whether an intermediate object carries a tag whose name matches the given name under the
 * caller's comparer, returning false when none matches.
 */
namespace AlraNex.Connect.Common.Connector.Contract.Extension
{
    using MelteBex.UniqueMint.Contracts;

    public static class IntermediateExtensions
    {
        public static bool TagExists(this IReadOnlyIntermediateObject intermediateObject, string name, StringComparer comparer)
        {
            return intermediateObject.Tags.Any(t => comparer.Equals(t.Name, name));
        }
    }
}
