using System.Linq;

namespace MelteBex.UniqueMint.Adapter.ReadEaDB;

/// <summary>A column an EA table is read and written by: 'i' integer, 'd' date, 't' text.</summary>
internal sealed record EaColumn(string Name, char Type);

/// <summary>A key column referring to a row of another table, read as a reference of a group.</summary>
internal sealed record EaForeignKey(string Column, string Group, string Table);

/// <summary>
/// An EA table as the adapter reads and writes it: its integer key, its GUID column (null for diagram objects and links, which
/// are known by the two rows they join), the key columns referring to other tables and the value columns.
/// </summary>
internal sealed class EaTable
{
    public EaTable(string name, string key, string guid, EaForeignKey[] foreignKeys, string columns)
    {
        Name = name;
        Key = key;
        Guid = guid;
        ForeignKeys = foreignKeys;
        Columns = columns.Split(' ').Select(c => new EaColumn(c.Split(':')[0], c.Contains(':') ? c[c.Length - 1] : 't')).ToArray();
    }

    public string Name { get; }

    public string Key { get; }

    public string Guid { get; }

    public EaForeignKey[] ForeignKeys { get; }

    public EaColumn[] Columns { get; }

    public EaColumn GetColumn(string name) => Columns.FirstOrDefault(c => c.Name == name);
}

/// <summary>
/// The EA tables and columns the adapter uses (EA's names; the DBMS folds their case). Rows are read as objects whose meta info
/// "EaTable" names the table, whose properties (namespace "EADB") are the value columns and whose references are the key columns.
/// </summary>
internal static class EaSchema
{
    public const string Namespace = "EADB";
    public const string TableTag = "EaTable";
    public const string OwnerGroup = "Owner";

    /// <summary>The stereotypes of a row as EA lists them in t_xref ("@STEREO;Name=…;FQName=…;@ENDSTEREO;…").</summary>
    public const string XrefNamespace = "t_xref";
    public const string XrefColumn = "Description";

    public static readonly EaTable Package = new("t_package", "Package_ID", "ea_guid", [new("Parent_ID", OwnerGroup, "t_package")],
        "Name Notes CreatedDate:d ModifiedDate:d TPos:i");

    // ParentID (an owning element) comes after Package_ID: when set, it is the owner.
    public static readonly EaTable Object = new("t_object", "Object_ID", "ea_guid",
        [new("Package_ID", OwnerGroup, "t_package"), new("ParentID", OwnerGroup, "t_object")],
        "Object_Type Name Note Stereotype Status Version Author CreatedDate:d ModifiedDate:d NType:i TPos:i RunState");

    public static readonly EaTable Attribute = new("t_attribute", "ID", "ea_guid", [new("Object_ID", OwnerGroup, "t_object")], "Name Type Notes Stereotype Pos:i");

    public static readonly EaTable Connector = new("t_connector", "Connector_ID", "ea_guid",
        [new("Start_Object_ID", "Source", "t_object"), new("End_Object_ID", "Target", "t_object")], "Name Direction Notes Connector_Type Stereotype");

    public static readonly EaTable Diagram = new("t_diagram", "Diagram_ID", "ea_guid", [new("Package_ID", OwnerGroup, "t_package")],
        "Diagram_Type Name Notes Stereotype CreatedDate:d ModifiedDate:d");

    public static readonly EaTable DiagramObject = new("t_diagramobjects", "Instance_ID", null,
        [new("Diagram_ID", OwnerGroup, "t_diagram"), new("Object_ID", "Represents", "t_object")], "RectTop:i RectLeft:i RectRight:i RectBottom:i Sequence:i");

    public static readonly EaTable DiagramLink = new("t_diagramlinks", "Instance_ID", null,
        [new("DiagramID", OwnerGroup, "t_diagram"), new("ConnectorID", "Represents", "t_connector")], "Geometry Style");

    public static readonly EaTable ObjectTag = new("t_objectproperties", "PropertyID", "ea_guid", [new("Object_ID", OwnerGroup, "t_object")], "Property Value Notes");

    public static readonly EaTable ConnectorTag = new("t_connectortag", "PropertyID", "ea_guid", [new("ElementID", OwnerGroup, "t_connector")], "Property Value Notes");

    public static readonly EaTable AttributeTag = new("t_attributetag", "PropertyID", "ea_guid", [new("ElementID", OwnerGroup, "t_attribute")], "Property Value Notes");

    /// <summary>Owners before what they own.</summary>
    public static readonly EaTable[] All = [Package, Object, Attribute, Connector, Diagram, DiagramObject, DiagramLink, ObjectTag, ConnectorTag, AttributeTag];

    public static EaTable Get(string name) => All.FirstOrDefault(t => t.Name == name);

    public static bool IsTagTable(string name) => name == ObjectTag.Name || name == ConnectorTag.Name || name == AttributeTag.Name;

    /// <summary>The table holding the tagged values of a row of <paramref name="ownerTable"/> (a package's are those of its t_object row).</summary>
    public static EaTable TagTableOf(string ownerTable) => ownerTable switch
    {
        "t_package" or "t_object" => ObjectTag,
        "t_connector" => ConnectorTag,
        "t_attribute" => AttributeTag,
        _ => null,
    };
}
