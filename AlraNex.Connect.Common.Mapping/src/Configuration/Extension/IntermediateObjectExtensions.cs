/*
 * Extension helpers for intermediate objects and identifiers: one reads the external type name
 * from the info tag the map names, giving empty text when the tag is absent, and the other walks
 * an identifier's owners to the top.
 */
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Common.Mapping.Configuration.Extension
{
    public static class IntermediateObjectExtensions
    {
        public static string GetExternalTypeName(this IReadOnlyIntermediateObject intermediateObject, IMap map)
        {
            return intermediateObject.MetaInfo.GetInfoTag(map.MappingOptions.ExternalTypeTag) ?? string.Empty;
        }

        /// <summary>
        /// Calls view.GetOwner repeatedly until it returns null, then compares the topmost
        /// identifier with a fixed id. An identifier with no owner is compared itself.
        /// </summary>
        public static bool IsPlaceholder(this Identifier identifier, IModelView view)
        {
            Identifier originalIdentifier = identifier;
            while ((identifier = view.GetOwner(originalIdentifier)) != null)
            {
                originalIdentifier = identifier;
            }
            return originalIdentifier.Id == "{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}";
        }
    }
}
