/*
 * Builds stereotype objects whose identifier depends on the qualified name alone, so the same name
 * always gives the same identifier.
 */
using System;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;

namespace MelteBex.UniqueMint;

/// <summary>
/// Stereotype objects: identifier "{Profile::Stereotype}", UML type Stereotype, the qualified name in property
/// "StereotypeFullQualifiedName" (namespace "MyUmlExt").
/// </summary>
internal static class StereotypeObject
{
    public static Identifier IdentifierOf(string qualifiedName) => new Identifier("{" + qualifiedName + "}");

    public static IntermediateObjectBuilder Create(string qualifiedName)
    {
        var builder = new IntermediateObjectBuilder(IdentifierOf(qualifiedName));
        builder.MetaInfo.SetUmlType(AllUmlTypes.Stereotype.ToStringFast());
        var separator = qualifiedName.LastIndexOf("::", StringComparison.Ordinal);
        // The name is the part after the last "::"; e.g. "Profile::Sub::Stereo" gives "Stereo",
        // and a name without "::" is used whole.
        builder.AddOrUpdateProperty("Name", "MyUml", separator < 0 ? qualifiedName : qualifiedName.Substring(separator + 2));
        builder.AddOrUpdateProperty("StereotypeFullQualifiedName", "MyUmlExt", qualifiedName);
        // Returned as a builder, leaving the caller to finish the object.
        return builder;
    }
}
