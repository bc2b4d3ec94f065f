/*
 * Fills fixed default tags on a converted object according to its UML type, overwriting any value
 * already present. Packages are marked as models. Notes and anchors get blank or default EA
 * fields, and packages, notes and anchors all get the same fixed created and modified timestamp.
 * Every other type only gets a blank author, a blank language and a Pos of "0", keeping whatever
 * dates the mapping produced. ToUmlConverter calls this before adding its remaining tags.
 */
using System;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;

internal static class UmlTagExtensions
{
    public static void SetConstantDates(this IntermediateObjectBuilder resultObject)
    {
        // The branch depends only on the UML type in the meta info, not on any tag the object
        // already carries.
        var umlType = resultObject.MetaInfo.GetUmlType();
        switch (umlType)
        {
            case AllUmlTypes.Package:
                // The package branch sets no Pos, Author or Language tag, unlike every other
                // branch.
                resultObject.AddOrUpdateTag("EA Specifics 1.0::PackageFlags", "isModel=1;");

                resultObject.AddOrUpdateTag("Element Metadata 1.0::CreatedDate", "2001-01-01T00:00:00Z");
                resultObject.AddOrUpdateTag("Element Metadata 1.0::ModifiedDate", "2001-01-01T00:00:00Z");
                break;

            case AllUmlTypes.Note:
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Author", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Language", "");
                // A Pos of "0" is not empty, so if this object is later converted by
                // FromUmlConverter, its Ordinal tag becomes "0".
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Pos", "0");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Flags", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Namespace", "");

                resultObject.AddOrUpdateTag("Element Metadata 1.0::CreatedDate", "2001-01-01T00:00:00Z");
                resultObject.AddOrUpdateTag("Element Metadata 1.0::ModifiedDate", "2001-01-01T00:00:00Z");
                break;

            // Anchors get the widest set of defaults: -1 for the colour and border width fields, 0
            // for the border style, and 1.0 for the phase.
            case AllUmlTypes.Anchor:
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Author", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Language", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Pos", "0");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Backcolor", "-1");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::BorderStyle", "0");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::BorderWidth", "-1");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Bordercolor", "-1");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Complexity", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Fontcolor", "-1");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Phase", "1.0");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Status", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Style", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::StyleEx", "");

                resultObject.AddOrUpdateTag("Element Metadata 1.0::CreatedDate", "2001-01-01T00:00:00Z");
                resultObject.AddOrUpdateTag("Element Metadata 1.0::ModifiedDate", "2001-01-01T00:00:00Z");
                break;

            // Types not listed above get no fixed dates, so their CreatedDate and ModifiedDate
            // keep the values the converters produced.
            default:
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Author", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Language", "");
                resultObject.AddOrUpdateTag("EA Specifics 1.0::Pos", "0");
                break;
        }
    }
}
