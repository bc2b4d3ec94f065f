using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converters;

namespace MelteBex.UniqueMint.Extensions;

/// <summary>
/// UML-oriented queries over intermediate objects: the UML type (info tag "UmlType"), stereotypes (references "Stereotype" and
/// "PrimaryStereotype" to stereotype objects) and ownership.
/// </summary>
public static class IntermediateObjectExtensions
{
    public const string UmlTypeTag = "UmlType";

    private const string OwnerGroup = "Owner";
    private const string StereotypeGroup = "Stereotype";
    private const string PrimaryStereotypeGroup = "PrimaryStereotype";

    /// <summary>Info tag of objects a conversion made up (stereotypes it had to create, …) rather than read from a source.</summary>
    public const string CreatedByConversionTag = "CreatedByConversion";

    public static bool IsCreatedByConversion(this IReadOnlyMetaInfo metaInfo) => metaInfo?.GetInfoTag(CreatedByConversionTag) == "true";

    public static MetaInfoBuilder SetUmlType(this MetaInfoBuilder metaInfo, string umlType) => metaInfo.AddOrUpdateInfoTag(UmlTypeTag, umlType);

    /// <summary>Makes the object an instance of the UML type.</summary>
    public static IntermediateObjectBuilder ConvertToMyUmlInstanceOf(this IntermediateObjectBuilder builder, AllUmlTypes umlType)
    {
        builder.MetaInfo.SetUmlType(umlType.ToStringFast());
        return builder;
    }

    /// <summary>
    /// The references applying stereotypes ("Profile::Stereotype") to the object: "Stereotype" to each, "PrimaryStereotype" to the
    /// first. A stereotype found neither in the converter's profiles nor its source comes along as a new stereotype object when
    /// <paramref name="createMissing"/> is set.
    /// </summary>
    public static IEnumerable<IIntermediateElement> ApplyStereotypes(this IntermediateObjectBuilder builder, ConverterBase converter, IEnumerable<string> stereotypes, bool createMissing)
    {
        var result = new List<IIntermediateElement>();
        foreach (var qualifiedName in stereotypes.Where(s => !string.IsNullOrEmpty(s)).Distinct())
        {
            var stereotypeId = StereotypeObject.IdentifierOf(qualifiedName);
            var known = converter.Profiles.Any(p => p.GetObject(stereotypeId) != null) || converter.SourceRepository?.GetObject(stereotypeId) != null;
            if (!known && createMissing)
            {
                var stereotype = StereotypeObject.Create(qualifiedName);
                stereotype.MetaInfo.AddOrUpdateInfoTag(CreatedByConversionTag, "true");
                result.Add(stereotype.ToIntermediateObject());
                result.Add(new IntermediateReference(stereotypeId, ReferenceData.Instance.Root, OwnerGroup));
            }

            if (!result.OfType<IntermediateReference>().Any(r => r.GroupName == PrimaryStereotypeGroup))
            {
                result.Add(new IntermediateReference(builder.Identifier, stereotypeId, PrimaryStereotypeGroup));
            }

            result.Add(new IntermediateReference(builder.Identifier, stereotypeId, StereotypeGroup));
        }

        return result;
    }

    public static AllUmlTypes GetUmlType(this IReadOnlyMetaInfo metaInfo) => (metaInfo?.GetInfoTag(UmlTypeTag)).ToUmlType();

    public static AllUmlTypes GetUmlType(this IReadOnlyIntermediateObject intermediateObject) => intermediateObject?.MetaInfo.GetUmlType() ?? AllUmlTypes.NotSet;

    /// <summary>The type name as stored, or "" when the object has none.</summary>
    public static string GetUmlTypeString(this IReadOnlyIntermediateObject intermediateObject) => intermediateObject?.MetaInfo.GetInfoTag(UmlTypeTag) ?? string.Empty;

    /// <summary>The qualified names of the object's stereotypes, each once.</summary>
    public static IEnumerable<string> GetAllStereotypes(this IReadOnlyIntermediateObject intermediateObject, IModelReader reader)
    {
        return reader.GetOutReferences(intermediateObject, StereotypeGroup)
            .Concat(reader.GetOutReferences(intermediateObject, PrimaryStereotypeGroup))
            .Select(reader.GetObject)
            .Where(s => s != null)
            .Select(GetStereotypeQualifiedName)
            .Where(n => !string.IsNullOrEmpty(n))
            .Distinct();
    }

    public static bool HasStereotype(this IReadOnlyIntermediateObject intermediateObject, IModelView view, string qualifiedName)
        => intermediateObject.GetAllStereotypes(view).Contains(qualifiedName, StringComparer.Ordinal);

    /// <summary>"Profile::Stereotype" of a stereotype object (property "StereotypeFullQualifiedName", else its name).</summary>
    public static string GetStereotypeQualifiedName(this IReadOnlyIntermediateObject stereotype)
        => stereotype.GetPropertyValue("StereotypeFullQualifiedName", "MyUmlExt") ?? stereotype.GetPropertyValue("Name", "MyUml");

    /// <summary>What the object owns, depth first, read from the reader.</summary>
    public static IEnumerable<IIntermediateObject> GetDescendants(this IReadOnlyIntermediateObject intermediateObject, IModelReader reader)
        => intermediateObject.GetDescendantsAndSelf(reader).Skip(1);

    /// <summary>The object (as the reader holds it), then what it owns, depth first.</summary>
    public static IEnumerable<IIntermediateObject> GetDescendantsAndSelf(this IReadOnlyIntermediateObject intermediateObject, IModelReader reader)
    {
        var self = reader.GetObject(intermediateObject.Identifier);
        if (self == null)
        {
            yield break;
        }

        foreach (var id in self.Identifier.Traverse(id => reader.GetInReferences(id, OwnerGroup).Select(r => r.Source)))
        {
            var item = reader.GetObject(id);
            if (item != null)
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// Depth-first walk from <paramref name="root"/> over a stack: the children of an item are pushed in the order given, so the
    /// last of them is visited first (callers wanting ascending order hand them over descending). Each item is visited once.
    /// </summary>
    public static IEnumerable<T> Traverse<T>(this T root, Func<T, IEnumerable<T>> children)
    {
        var visited = new HashSet<T>();
        var stack = new Stack<T>();
        stack.Push(root);
        while (stack.Count > 0)
        {
            var current = stack.Pop();
            if (current == null || !visited.Add(current))
            {
                continue;
            }

            yield return current;
            foreach (var child in children(current) ?? Enumerable.Empty<T>())
            {
                stack.Push(child);
            }
        }
    }

    /// <summary>
    /// The object under a new identifier: added to the view with its references and the references to it, then the old
    /// identifier deleted (its owned objects now belong to the new one). Null when the view does not hold the object.
    /// </summary>
    public static IIntermediateObject ReplaceIdentifier(this IIntermediateObject intermediateObject, IModelView view, Identifier identifier)
    {
        var old = intermediateObject.Identifier;
        if (view.GetObject(old) == null)
        {
            return null;
        }

        var outReferences = view.GetOutReferences(old, null).ToList();
        var inReferences = view.GetInReferences(old).ToList();
        var renamed = new IntermediateObject(intermediateObject.MetaInfo, identifier, intermediateObject.PropertyBag.ToArray(), intermediateObject.Tags.ToArray());
        view.AddObject(renamed);
        foreach (var reference in outReferences)
        {
            view.AddReference(identifier, reference.GroupName, reference.Target);
        }

        foreach (var reference in inReferences)
        {
            view.AddReference(reference.Source, reference.GroupName, identifier);
        }

        view.DeleteObject(old);
        return renamed;
    }
}
