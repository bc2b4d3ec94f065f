/*
 * Rebuilds an EA row from a UML object read by identifier, choosing the table from the object's
 * UML type. GetElements collects the owner and foreign-key references first and drops the whole
 * row if a foreign key has no existing target. It then fills an EaDbRow through
 * ToEaDBConversionData, copies the table's columns into EADB properties on a builder seeded with
 * the object's meta info, and writes stereotypes as a t_xref list. Tags become either columns or
 * separate tagged-value rows. The result lists the row, then its references, then its tag rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.ModelTyping;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converter.MyUmlAndEa.Conversion;
using MelteBex.UniqueMint.Converters;
using MelteBex.UniqueMint.Extensions;

namespace MelteBex.UniqueMint.Converter.MyUmlAndEa;

/// <summary>
/// Converts UML objects back to EA rows as <see cref="EaDbReader"/> yields them (the inverse of <see cref="EaDbToUmlConverter"/>):
/// the table from the UML type, the columns from name, body, type meta info and the "EA Specifics 1.0::"/"Element Metadata 1.0::"
/// tags, every other tag a row of the owner's tagged-value table. Connector ends and stereotypes are no rows; a connector or diagram
/// object whose element is gone converts to nothing.
/// </summary>
public class UmlToEaDbConverter : ConverterBase
{
    public UmlToEaDbConverter(IModelReader sourceRepository)
        : base(sourceRepository)
    {
    }

    public override IEnumerable<IIntermediateElement> GetElements(Identifier identifier)
    {
        var origin = SourceRepository.GetObject(identifier);
        // A type that GetTable maps to null, or an identifier with no object, yields no row.
        var table = origin == null ? null : GetTable(origin.GetUmlType());
        if (table == null)
        {
            return Enumerable.Empty<IIntermediateElement>();
        }

        var references = new List<IIntermediateElement>();
        if (SourceRepository.GetOwner(identifier) is { } owner)
        {
            references.Add(new IntermediateReference(identifier, owner, EaSchema.OwnerGroup));
        }

        // Each foreign-key group other than the owner group must point at an existing object; a
        // null target also fails, because GetObject(null) returns null. Only the first reference
        // in each group is used.
        foreach (var group in table.ForeignKeys.Select(k => k.Group).Where(g => g != EaSchema.OwnerGroup))
        {
            var target = SourceRepository.GetOutReferences(identifier, group).FirstOrDefault()?.Target;
            if (SourceRepository.GetObject(target) == null)
            {
                // The element at this end is gone: so is the row.
                return Enumerable.Empty<IIntermediateElement>();
            }

            references.Add(new IntermediateReference(identifier, target, group));
        }

        var data = new ToEaDBConversionData(origin, Options);
        var row = data.New;
        row.SetProperty("Name", origin.GetPropertyValue("Name", "MyUml"));
        // The body goes into "Note" when the table has that column, and into "Notes" otherwise.
        row.SetProperty(table.GetColumn("Note") != null ? "Note" : "Notes", origin.GetPropertyValue("Body", "MyUmlExt"));
        foreach (var column in EaDbToUmlConverter.MetaColumns)
        {
            row.SetProperty(column, origin.MetaInfo.GetInfoTag(column));
        }

        var umlType = origin.GetUmlType();
        if (table == EaSchema.Object)
        {
            // A stored Object_Type wins. Without one, UmlSignal gives "Signal" and any other type
            // gives its enum name.
            row.SetProperty("Object_Type", origin.MetaInfo.GetInfoTag("Object_Type") ?? (umlType == AllUmlTypes.UmlSignal ? "Signal" : umlType.ToStringFast()));
            ApplyRunState(data);
        }
        else if (table == EaSchema.Connector)
        {
            row.SetProperty("Connector_Type", origin.MetaInfo.GetInfoTag("Connector_Type") ?? (umlType == AllUmlTypes.Realization ? "Realisation" : umlType.ToStringFast()));
        }
        else if (table == EaSchema.Diagram)
        {
            row.SetProperty("Diagram_Type", origin.MetaInfo.GetInfoTag("Diagram_Type") ?? "Logical");
        }

        var stereotypes = origin.GetAllStereotypes(SourceRepository).ToList();
        // The Stereotype column gets the simple name of the first stereotype, or null when there
        // is none; the full list goes into t_xref below.
        row.SetProperty("Stereotype", stereotypes.Select(SimpleName).FirstOrDefault());

        // When the table has no tag table, tags without a column prefix are dropped.
        var tagTable = EaSchema.TagTableOf(table.Name);
        var tagRows = new List<IIntermediateElement>();
        foreach (var tag in origin.Tags)
        {
            if (tag.Name.StartsWith(EaDbToUmlConverter.EaSpecifics, StringComparison.Ordinal) || tag.Name.StartsWith(EaDbToUmlConverter.ElementMetadata, StringComparison.Ordinal))
            {
                SetColumn(table, row, tag);
            }
            else if (tagTable != null)
            {
                // The index is the count of elements collected so far, and each tag row adds two,
                // so same-named tags get 0, 2, 4 in their generated GUIDs.
                tagRows.AddRange(TagRow(identifier, tagTable, tag, tagRows.Count));
            }
        }

        // Seeding the builder from the object's meta info keeps the type columns and any other
        // info tags, and the table tag is then set to this table.
        var builder = new IntermediateObjectBuilder(origin.MetaInfo.ToBuilder(), identifier, null, null);
        builder.MetaInfo.AddOrUpdateInfoTag(EaSchema.TableTag, table.Name);
        // Null values are skipped, and only columns the table defines are kept, except for
        // t_package, which keeps every column.
        foreach (var column in row.Columns.Where(c => c.Value != null && (table.GetColumn(c.Key) != null || table == EaSchema.Package)))
        {
            builder.AddOrUpdateProperty(column.Key, EaSchema.Namespace, column.Value);
        }

        if (stereotypes.Count > 0)
        {
            // For example, "Prof::foo" is written as
            // "@STEREO;Name=foo;FQName=Prof::foo;@ENDSTEREO;", which
            // EaDbToUmlConverter.StereotypeListRegex reads back as "Prof::foo".
            builder.AddOrUpdateProperty(EaSchema.XrefColumn, EaSchema.XrefNamespace,
                string.Concat(stereotypes.Select(s => $"@STEREO;Name={SimpleName(s)};FQName={s};@ENDSTEREO;")));
        }

        return new IIntermediateElement[] { builder.ToIntermediateObject() }.Concat(references).Concat(tagRows).ToList();
    }

    /// <summary>Puts the object's run state (property "RunState" of namespace "EADB") into the row's RunState column.</summary>
    public void ApplyRunState(ToEaDBConversionData data)
    {
        // When the property is absent the column is set to null, and the column filter drops it.
        data.New.SetProperty("RunState", data.Origin.GetPropertyValue("RunState", EaSchema.Namespace));
    }

    /// <summary>
    /// "A::B::C" gives "C", and a name without "::" is returned whole.
    /// </summary>
    private static string SimpleName(string qualifiedName) => qualifiedName.Substring(qualifiedName.LastIndexOf("::", StringComparison.Ordinal) is var i and >= 0 ? i + 2 : 0);

    private static EaTable GetTable(AllUmlTypes umlType)
    {
        switch (umlType)
        {
            // These types become no row: stereotypes and profiles are written through t_xref, and
            // connector ends through their connector.
            case AllUmlTypes.NotSet or AllUmlTypes.Stereotype or AllUmlTypes.Profile or AllUmlTypes.TagDefinition or AllUmlTypes.ConnectorEnd or AllUmlTypes.EA_ConnectorEnd
                or AllUmlTypes.LiteralString or AllUmlTypes.LiteralInteger or AllUmlTypes.LiteralUnlimitedNatural or AllUmlTypes.OpaqueExpression:
                return null;
            case AllUmlTypes.ea_Diagram:
                return EaSchema.Diagram;
            case AllUmlTypes.ea_DiagramObject:
                return EaSchema.DiagramObject;
            case AllUmlTypes.ea_DiagramLink:
                return EaSchema.DiagramLink;
            case AllUmlTypes.Property:
                return EaSchema.Attribute;
        }

        // Any other package facade goes to t_package, relationships and connectors go to
        // t_connector, and everything else goes to t_object.
        var facadeType = umlType.GetMyUmlInterfaceType();
        return facadeType == typeof(IMyPackage) ? EaSchema.Package
            : facadeType == typeof(IMyRelationship) || facadeType == typeof(IMyConnector) ? EaSchema.Connector
            : EaSchema.Object;
    }

    /// <summary>A column tag: "Element Metadata 1.0::Geometry" of a diagram object is its rectangle, any other names its column.</summary>
    private static void SetColumn(EaTable table, EaDbRow row, IIntermediateTag tag)
    {
        if (table == EaSchema.DiagramObject && tag.SimpleName == "Geometry")
        {
            // "RectLeft=10;RectTop=20;" sets RectLeft and RectTop; the empty part after the last
            // ';' and any part with more than one '=' are skipped.
            foreach (var part in (tag.Value ?? string.Empty).Split(';').Select(p => p.Split('=')).Where(p => p.Length == 2))
            {
                row.SetProperty(part[0], part[1]);
            }

            return;
        }

        // A column of type 'd' is rewritten in EaDbReader.DateFormat using the invariant culture,
        // and any other column takes the tag value as it is.
        row.SetProperty(tag.SimpleName, table.GetColumn(tag.SimpleName)?.Type == 'd' ? tag.Value.ToDate().ToString(EaDbReader.DateFormat, CultureInfo.InvariantCulture) : tag.Value);
    }

    /// <summary>A tagged value as a row of its own: the GUID it was read with, or one made from its owner and name.</summary>
    private static IEnumerable<IIntermediateElement> TagRow(Identifier owner, EaTable tagTable, IIntermediateTag tag, int index)
    {
        var ext = tag as IntermediateTagExt;
        // A tag read by EaDbToUmlConverter keeps its row's GUID; otherwise one is derived from the
        // owner, the tag name and the index.
        var id = new Identifier(ext?.Guid ?? GuidGenerator.GetGuid(owner.Id, "TaggedValue", tag.Name, index.ToString()));
        var builder = new IntermediateObjectBuilder(id);
        builder.MetaInfo.AddOrUpdateInfoTag(EaSchema.TableTag, tagTable.Name);
        builder.AddOrUpdateProperty("Property", EaSchema.Namespace, tag.Name);
        builder.AddOrUpdateProperty("Value", EaSchema.Namespace, tag.Value);
        builder.AddOrUpdateProperty("Notes", EaSchema.Namespace, ext?.Notes);
        yield return builder.ToIntermediateObject();
        // This owner reference is what EaDbToUmlConverter follows through GetInReferences to turn
        // the row back into a tag.
        yield return new IntermediateReference(id, owner, EaSchema.OwnerGroup);
    }
}
