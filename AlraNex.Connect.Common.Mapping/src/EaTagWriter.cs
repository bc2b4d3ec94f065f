/*
 * Adds fixed EA-specific tagged values to an intermediate object builder, chosen by the UML type
 * in the builder's metadata. Projects get a model flag, notes and part proxies get empty or
 * default layout and style tags, and every other type gets author, language and position defaults.
 */
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;

internal static class EaTagWriter
{
    public static void AddUmlTypeTags(this IntermediateObjectBuilder builder)
    {
        // The type comes from the builder's own metadata, so the tags follow whatever type it
        // holds at call time.
        AllUmlTypes type = builder.MetaInfo.GetUmlType();
        switch (type)
        {
            // Projects receive only the package flag here, not the author, language and position
            // tags of the other cases.
            case AllUmlTypes.Project:
                builder.AddOrUpdateTag("EA Specifics 1.0::PackageFlags", "isModel=1;");
                break;
            case AllUmlTypes.Note:
                builder.AddOrUpdateTag("EA Specifics 1.0::Author", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Language", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Pos", "0");
                builder.AddOrUpdateTag("EA Specifics 1.0::Flags", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Namespace", "");
                break;
            // Besides author, language and position, part proxies get colour and border values of
            // "-1", border style "0", phase "1.0" and empty complexity, status and style tags.
            case AllUmlTypes.PartProxy:
                builder.AddOrUpdateTag("EA Specifics 1.0::Author", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Language", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Pos", "0");
                builder.AddOrUpdateTag("EA Specifics 1.0::Backcolor", "-1");
                builder.AddOrUpdateTag("EA Specifics 1.0::BorderStyle", "0");
                builder.AddOrUpdateTag("EA Specifics 1.0::BorderWidth", "-1");
                builder.AddOrUpdateTag("EA Specifics 1.0::Bordercolor", "-1");
                builder.AddOrUpdateTag("EA Specifics 1.0::Complexity", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Fontcolor", "-1");
                builder.AddOrUpdateTag("EA Specifics 1.0::Phase", "1.0");
                builder.AddOrUpdateTag("EA Specifics 1.0::Status", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Style", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::StyleEx", "");
                break;
            default:
                builder.AddOrUpdateTag("EA Specifics 1.0::Author", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Language", "");
                builder.AddOrUpdateTag("EA Specifics 1.0::Pos", "0");
                break;
        }
        // The same three types that get special tags also get one fixed timestamp constant as both
        // created and modified date; other types get no timestamps here.
        if (type == AllUmlTypes.Project || type == AllUmlTypes.Note || type == AllUmlTypes.PartProxy)
        {
            builder.AddOrUpdateTag("Element Metadata 1.0::CreatedDate", "2001-01-01T00:00:00Z");
            builder.AddOrUpdateTag("Element Metadata 1.0::ModifiedDate", "2001-01-01T00:00:00Z");
        }
    }
}
