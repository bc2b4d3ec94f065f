using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Constants;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;

namespace MelteBex.UniqueMint;

/// <summary>
/// Multiplicity bounds and default values as value specifications: an object owned by the element, referenced from it through the
/// group named like the <see cref="MyUmlReference"/>, holding the text in property "Value" ("MyUml").
/// </summary>
public static class IntermediateObject_UmlAndModelReaderOrientedExtensions
{
    private const string ValueProperty = "Value";
    private const string MyUmlNamespace = "MyUml";

    /// <summary>
    /// The value specification of <paramref name="owner"/> (its identifier derived from owner and reference, so a rerun gives the
    /// same one) and the two references joining them; the object is marked with <paramref name="createdByTag"/>.
    /// </summary>
    public static IEnumerable<IIntermediateElement> AddReferencedValueSpecification(Identifier owner, MyUmlReference reference, string value, string createdByTag)
    {
        var id = new Identifier(GuidGenerator.GetGuid(owner.Id, reference.ToString()));
        var builder = new IntermediateObjectBuilder(id);
        var umlType = reference == MyUmlReference.DefaultValue ? AllUmlTypes.LiteralString
            : value == "*" ? AllUmlTypes.LiteralUnlimitedNatural
            : AllUmlTypes.LiteralInteger;
        builder.ConvertToMyUmlInstanceOf(umlType);
        builder.AddOrUpdateProperty(ValueProperty, MyUmlNamespace, value);
        if (!string.IsNullOrEmpty(createdByTag))
        {
            builder.MetaInfo.AddOrUpdateInfoTag(createdByTag, "true");
        }

        return new IIntermediateElement[]
        {
            builder.ToIntermediateObject(),
            new IntermediateReference(id, owner, "Owner"),
            new IntermediateReference(owner, id, reference.ToString()),
        };
    }

    /// <summary>The value of the element's value specification of that kind, or null when it has none.</summary>
    public static string GetReferencedValueSpecificationValue(this Identifier owner, IModelReader reader, MyUmlReference reference)
    {
        var target = reader.GetOutReferences(owner, reference.ToString()).FirstOrDefault()?.Target;
        return reader.GetObject(target)?.GetPropertyValue(ValueProperty, MyUmlNamespace);
    }
}
