/*
 * Reads a name from any model object: the element's own Name when it is a named element, otherwise
 * an empty string instead of failing on the type test.
 */
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace AlraNex.Connect.Common.Connector.Contract.Extension
{
    public static class ModelObjectExtensions
    {
        public static string GetSafeName(this IModelObject modelObject)
        {
            if (modelObject is IMyNamedElement namedElement)
            {
                return namedElement.Name;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
