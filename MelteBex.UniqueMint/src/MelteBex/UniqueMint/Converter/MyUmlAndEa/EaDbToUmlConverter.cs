/*
 * Converts one EA row, looked up by identifier in the source reader, into a UML object with the
 * same identifier, followed by the other elements that go with it. GetElements sorts the row's
 * EADB columns into properties, tags or meta info. It turns tagged-value rows that point at the
 * row through the owner group into tags, and adds stereotype elements from GetStereotypes. It
 * passes the row's references through, and for a connector it adds two generated end objects. The
 * object is built only after ApplyStereotypes has run on the builder, and it is placed first in
 * the returned list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MelteBex.DataModels.MyUml;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.ModelTyping;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converter.MyUmlAndEa.Conversion;
using MelteBex.UniqueMint.Converters;
using MelteBex.UniqueMint.Extensions;

namespace MelteBex.UniqueMint.Converter.MyUmlAndEa;

/// <summary>
/// Converts EA rows (<see cref="EaDbReader"/>) to UML objects of the same identifier: the UML type from the table and its type
/// column, "Name" (MyUml), notes as "Body" (MyUmlExt), dates as "Element Metadata 1.0::" tags, other columns as "EA Specifics 1.0::"
/// tags, tagged-value rows as tags carrying their GUID, stereotypes as references to stereotype objects, a connector's ends as
/// connector-end objects. Meta info keeps "EaTable" and the type columns (Object_Type, NType, Connector_Type, Diagram_Type).
/// </summary>
public class EaDbToUmlConverter : ConverterBase
{
    public const string EaSpecifics = "EA Specifics 1.0::";
    public const string ElementMetadata = "Element Metadata 1.0::";

    /// <summary>One variable of a run state: "@VAR;Variable=…;Value=…;Op=…;@ENDVAR;".</summary>
    public static readonly Regex TimelineStateRegex = new Regex("@VAR;Variable=(?<Variable>[^;]*);(?:Value=(?<Value>[^;]*);)?Op=(?<Op>[^;]*);@ENDVAR;", RegexOptions.Compiled);

    private static readonly Regex StereotypeListRegex = new Regex("@STEREO;Name=(?<Name>[^;]*);(?:FQName=(?<FQName>[^;]*);)?@ENDSTEREO;", RegexOptions.Compiled);

    /// <summary>
    /// These columns go into meta info rather than into tags, and UmlToEaDbConverter reads them
    /// back from there to restore the type columns.
    /// </summary>
    internal static readonly string[] MetaColumns = ["Object_Type", "NType", "Connector_Type", "Diagram_Type"];
    /// <summary>
    /// These are not kept as separate tags; for a diagram object they are joined into one Geometry
    /// tag below, and UmlToEaDbConverter splits that tag back into columns.
    /// </summary>
    internal static readonly string[] GeometryColumns = ["RectLeft", "RectTop", "RectRight", "RectBottom"];

    public EaDbToUmlConverter(IModelReader sourceRepository)
        : base(sourceRepository)
    {
    }

    public override IEnumerable<IIntermediateElement> GetElements(Identifier identifier)
    {
        var row = SourceRepository.GetObject(identifier);
        var table = row?.MetaInfo.GetInfoTag(EaSchema.TableTag);
        // A tagged-value row yields nothing of its own because it becomes a tag on its owner, in
        // the loop further down.
        if (row == null || table == null || EaSchema.IsTagTable(table))
        {
            return Enumerable.Empty<IIntermediateElement>();
        }

        var builder = new IntermediateObjectBuilder(identifier);
        builder.MetaInfo.AddOrUpdateInfoTag(EaSchema.TableTag, table);
        // A t_package without an owner becomes a Model, and any other t_package becomes a Package.
        builder.ConvertToMyUmlInstanceOf(GetUmlType(table, row, SourceRepository.GetOwner(identifier)));
        // Only non-null values in the EADB namespace are mapped; properties in other namespaces
        // are not carried over.
        foreach (var property in row.PropertyBag.Where(p => p.Namespace == EaSchema.Namespace && p.Value != null))
        {
            switch (property.Name)
            {
                case "Name":
                    builder.AddOrUpdateProperty("Name", "MyUml", property.Value);
                    break;
                case "Note" or "Notes":
                    builder.AddOrUpdateProperty("Body", "MyUmlExt", property.Value);
                    break;
                case "CreatedDate" or "ModifiedDate":
                    builder.AddOrUpdateTag(ElementMetadata + property.Name, property.Value);
                    break;
                // RunState is added back after the object is built; the stereotype comes from
                // GetStereotypes, so neither column becomes a tag.
                case "RunState" or "Stereotype":
                    break;
                case var column when MetaColumns.Contains(column):
                    builder.MetaInfo.AddOrUpdateInfoTag(column, property.Value);
                    break;
                case var column when GeometryColumns.Contains(column):
                    break;
                case "Geometry":
                    builder.AddOrUpdateTag(ElementMetadata + "Geometry", property.Value);
                    break;
                default:
                    builder.AddOrUpdateTag(EaSpecifics + property.Name, property.Value);
                    break;
            }
        }

        // The joined value overwrites any Geometry tag set by the switch. For example, 10, 20, 110
        // and 80 give "RectLeft=10;RectTop=20;RectRight=110;RectBottom=80;", and a column with no
        // value gives "RectLeft=;".
        if (table == EaSchema.DiagramObject.Name)
        {
            builder.AddOrUpdateTag(ElementMetadata + "Geometry", string.Concat(GeometryColumns.Select(c => c + "=" + row.GetPropertyValue(c, EaSchema.Namespace) + ";")));
        }

        // Each object that points at this row through the owner group and comes from a tag table
        // becomes one tag on this object.
        foreach (var tagRow in SourceRepository.GetInReferences(identifier, EaSchema.OwnerGroup).Select(r => SourceRepository.GetObject(r.Source))
                     .Where(t => t != null && EaSchema.IsTagTable(t.MetaInfo.GetInfoTag(EaSchema.TableTag))))
        {
            // The tag keeps the tagged-value row's own identifier, so UmlToEaDbConverter.TagRow
            // can write it back under the same GUID; a missing Property gives an empty tag name.
            builder.AddTag(IntermediateTagExt.Create(tagRow.GetPropertyValue("Property", EaSchema.Namespace, string.Empty), tagRow.GetPropertyValue("Value", EaSchema.Namespace),
                tagRow.Identifier.Id, null, tagRow.GetPropertyValue("Notes", EaSchema.Namespace), false));
        }

        var elements = new List<IIntermediateElement>();
        elements.AddRange(builder.ApplyStereotypes(this, GetStereotypes(row), true));
        // References read with a null group name are added unchanged, so their source stays this
        // identifier.
        elements.AddRange(SourceRepository.GetOutReferences(identifier, null));
        if (table == EaSchema.Connector.Name)
        {
            elements.AddRange(ConnectorEnd(identifier, "Source"));
            elements.AddRange(ConnectorEnd(identifier, "Target"));
        }

        var converted = builder.ToIntermediateObject();
        // Puts the run state back under the EADB namespace; ConvertRunState returns that object
        // unchanged, and First takes it.
        if (row.GetPropertyValue("RunState", EaSchema.Namespace) is { } runState)
        {
            converted = ConvertRunState(new ToUmlConversionData(SourceRepository, converted.AddOrUpdateProperty("RunState", EaSchema.Namespace, runState), Options))
                .YieldReturnElements.OfType<IIntermediateObject>().First();
        }

        // Index 0 keeps the object ahead of its references and its stereotype and connector-end
        // elements.
        elements.Insert(0, converted);
        return elements;
    }

    /// <summary>The run state ("@VAR;…;@ENDVAR;…", property "RunState" of namespace "EADB") stays with the object as it is.</summary>
    public ToUmlConversionData ConvertRunState(ToUmlConversionData data)
    {
        data.YieldReturnElements = [data.Source];
        return data;
    }

    /// <summary>The qualified stereotype names of a row: t_xref's list, else the name in its Stereotype column.</summary>
    internal static IEnumerable<string> GetStereotypes(IReadOnlyIntermediateObject row)
    {
        // A non-empty t_xref list takes precedence over the Stereotype column; within an entry, an
        // empty FQName falls back to Name.
        var list = row.GetPropertyValue(EaSchema.XrefColumn, EaSchema.XrefNamespace);
        if (!string.IsNullOrEmpty(list))
        {
            return StereotypeListRegex.Matches(list).Cast<Match>()
                .Select(m => m.Groups["FQName"].Success && m.Groups["FQName"].Value.Length > 0 ? m.Groups["FQName"].Value : m.Groups["Name"].Value).ToList();
        }

        var stereotype = row.GetPropertyValue("Stereotype", EaSchema.Namespace);
        return string.IsNullOrEmpty(stereotype) ? [] : [stereotype];
    }

    private static AllUmlTypes GetUmlType(string table, IReadOnlyIntermediateObject row, Identifier owner)
    {
        // An Object_Type whose ToUmlType result is NotSet becomes Class, and a Connector_Type
        // whose UML type is not an IMyRelationship becomes EA_Connector; an unknown table gives
        // NotSet.
        return table switch
        {
            "t_package" => owner == null ? AllUmlTypes.Model : AllUmlTypes.Package,
            "t_object" => row.GetPropertyValue("Object_Type", EaSchema.Namespace) switch
            {
                "Signal" => AllUmlTypes.UmlSignal,
                var type => type.ToUmlType() is var umlType && umlType != AllUmlTypes.NotSet ? umlType : AllUmlTypes.Class,
            },
            "t_attribute" => AllUmlTypes.Property,
            "t_connector" => row.GetPropertyValue("Connector_Type", EaSchema.Namespace) switch
            {
                "Realisation" => AllUmlTypes.Realization,
                var type => type.ToUmlType() is var umlType && umlType.GetMyUmlInterfaceType() == typeof(DataModels.MyUml.Uml2.Classes.IMyRelationship) ? umlType : AllUmlTypes.EA_Connector,
            },
            "t_diagram" => AllUmlTypes.ea_Diagram,
            "t_diagramobjects" => AllUmlTypes.ea_DiagramObject,
            "t_diagramlinks" => AllUmlTypes.ea_DiagramLink,
            _ => AllUmlTypes.NotSet,
        };
    }

    /// <summary>An end of a connector: owned by it, referring to the element at that end ("ConnectedObject").</summary>
    private IEnumerable<IIntermediateElement> ConnectorEnd(Identifier connector, string end)
    {
        // The element at this end is the target of the connector's first reference in the group
        // named after the end.
        var element = SourceRepository.GetOutReferences(connector, end).FirstOrDefault()?.Target;
        // The end's identifier is derived from the connector's identifier and the end name, so
        // every conversion of the same connector yields the same end identifiers.
        var endId = new Identifier(GuidGenerator.GetGuid(connector.Id, end));
        var builder = new IntermediateObjectBuilder(endId).ConvertToMyUmlInstanceOf(AllUmlTypes.ConnectorEnd);
        builder.MetaInfo.AddOrUpdateInfoTag("IsConnectorEnd", "true");
        yield return builder.ToIntermediateObject();
        yield return new IntermediateReference(endId, connector, EaSchema.OwnerGroup);
        // Besides ownership, the end is linked through "SourceConnectorEndOwner" or
        // "TargetConnectorEndOwner", which records which end it is.
        yield return new IntermediateReference(endId, connector, end + "ConnectorEndOwner");
        // When the connector has no reference for this end, the end object is still created but
        // has no ConnectedObject reference.
        if (element != null)
        {
            yield return new IntermediateReference(endId, element, "ConnectedObject");
        }
    }
}
