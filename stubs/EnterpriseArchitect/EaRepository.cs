// Stand-in for Enterprise Architect (cannot be had here): EA's repository as the add-in framework reaches it, over an EA model
// kept in EA's tables on PostgreSQL. What is EA's user interface (tree selection, open diagram, output tabs) is kept in memory;
// EA has no views here to reload or redraw, and no diagram editor, so no diagram is ever unsaved. As in EA, Stereotype is the
// Stereotype column and StereotypeEx the list in t_xref (else the column). The tables are those of ea_schema.sql: diagrams belong
// to packages only, and there are no methods (t_operation).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;
using Npgsql;

namespace EnterpriseArchitect
{
    public class EaRepository(string connectionString, string modelName) : IExtendedRepository, IRepositoryAdd, IRepositoryUpdate, IRepositoryRemove
    {
        private static readonly Regex StereotypeList = new("@STEREO;Name=(?<Name>[^;]*);(?:FQName=(?<FQName>[^;]*);)?@ENDSTEREO;");

        private string _selectedGuid;
        private string _openDiagramGuid;

        /// <summary>Lines written to each output tab.</summary>
        public Dictionary<string, List<string>> Output { get; } = new();

        public IRepositoryAdd Add => this;

        public IRepositoryUpdate Update => this;

        public IRepositoryRemove Remove => this;

        #region UI state

        /// <summary>Selects the object in the project browser, as the user would.</summary>
        public bool ShowInProjectView(string guid)
        {
            if (GetObjByGuid(guid) == null)
                return false;
            _selectedGuid = guid;
            return true;
        }

        /// <summary>Opens the diagram, as the user would.</summary>
        public void OpenDiagram(string guid) => _openDiagramGuid = guid;

        public EAObject GetTreeSelectedObject() => GetTreeSelectedObject(false);

        public EAObject GetTreeSelectedObject(bool withCollection) => _selectedGuid == null ? null : GetObjByGuid(_selectedGuid, withCollection);

        public EAObject GetTreeSelectedObject(AnswerOptions options) => GetTreeSelectedObject(options.LoadCollections);

        public Package GetTreeSelectedPackage() => GetTreeSelectedPackage(AnswerOptions.Default);

        public Package GetTreeSelectedPackage(AnswerOptions options)
        {
            var selected = GetTreeSelectedObject();
            var packageId = selected?.Element?.PackageID ?? selected?.Diagram?.PackageID;
            return selected?.Package != null ? GetPackageById(selected.Package.Id, options.LoadCollections)
                : packageId != null ? GetPackageById(packageId.Value, options.LoadCollections) : null;
        }

        public Diagram GetCurrentDiagram(bool withCollection) => _openDiagramGuid == null ? null : GetObjByGuid(_openDiagramGuid)?.Diagram;

        public void ReloadPackage(int packageId)
        {
        }

        public void ReloadDiagram(int diagramId)
        {
        }

        public void RefreshOpenDiagrams(bool fullReload)
        {
        }

        public bool AnyUnsavedDiagram() => false;

        public void SaveAllDiagrams()
        {
        }

        public void CreateOutputTab(string tab) => Lines(tab);

        public void ClearOutput(string tab) => Lines(tab).Clear();

        public void EnsureOutputVisible(string tab) => Lines(tab);

        /// <summary>
        /// The id is dropped here, and each line is also echoed to the console. In EA, WriteOutput
        /// keeps that id with the line so that a double-click on it can take the user to the
        /// element.
        /// </summary>
        public void WriteOutput(string tab, string text, int id)
        {
            Lines(tab).Add(text);
            Console.WriteLine($"[{tab}] {text}");
        }

        private List<string> Lines(string tab)
        {
            lock (Output)
            {
                return Output.TryGetValue(tab, out var lines) ? lines : Output[tab] = new List<string>();
            }
        }

        /// <summary>EA's form of a PostgreSQL model's connection string (ODBC keys, the DSN named like the database).</summary>
        public string GetConnectionString()
        {
            var database = new NpgsqlConnectionStringBuilder(connectionString);
            return $"{modelName} --- DBType=4;Connect=Provider=MSDASQL.1;Persist Security Info=False;Data Source={database.Database};" +
                   $"Server={database.Host};Port={database.Port};User ID={database.Username};Pwd={database.Password};LazyLoad=1;";
        }

        /// <summary>
        /// A PNG of the diagram's layout: its objects' rectangles (EA's y axis points up) on white, so that a moved or added
        /// object changes the picture.
        /// </summary>
        public bool PutDiagramImageToFile(string diagramGuid, string file)
        {
            var diagram = GetObjByGuid(diagramGuid)?.Diagram;
            if (diagram == null)
                return false;
            using var image = new Bitmap(800, 600);
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                foreach (var rectangle in Many("SELECT RectLeft, RectTop, RectRight, RectBottom FROM t_diagramobjects WHERE Diagram_ID = @p0",
                             r => Rectangle.FromLTRB(r.GetInt32(0), -r.GetInt32(1), r.GetInt32(2), -r.GetInt32(3)), diagram.Id))
                    graphics.DrawRectangle(Pens.Black, rectangle);
            }

            image.Save(file, ImageFormat.Png);
            return true;
        }

        /// <summary>No main window: no owner for the add-in's dialogs.</summary>
        public long? GetEAhWnd() => 0;

        public string GetLibraryVersion() => typeof(EaRepository).Assembly.GetName().Version.ToString();

        public string GetEAEdition() => "EnterpriseArchitect stand-in";

        public string GetEAEditionEx() => GetEAEdition();

        #endregion

        #region lookups

        public EAObject GetObjByGuid(string guid, bool withCollection = false)
        {
            var package = GetPackageByGuid(guid, withCollection);
            if (package != null)
                return new EAObject { Package = package };
            var element = GetElementByGuid(guid, withCollection);
            if (element != null)
                return new EAObject { Element = element };
            var diagram = One("SELECT Diagram_ID FROM t_diagram WHERE ea_guid = @p0", r => GetDiagram(r.GetInt32(0)), guid);
            if (diagram != null)
                return new EAObject { Diagram = diagram };
            var connector = GetConnectorByGuid(guid);
            if (connector != null)
                return new EAObject { Connector = connector };
            var attribute = GetAttributeByGuid(guid);
            var method = attribute == null ? GetMethodByGuid(guid) : null;
            return attribute != null || method != null ? new EAObject { Attribute = attribute, Method = method } : null;
        }

        public Package GetPackageByGuid(string guid, bool withCollection) =>
            One("SELECT Package_ID FROM t_package WHERE ea_guid = @p0", r => r.GetInt32(0), guid) is int id and > 0 ? GetPackageById(id, withCollection) : null;

        public Package GetPackageById(int id, bool withCollection = false)
        {
            var package = One("SELECT p.Package_ID, p.ea_guid, p.Name, p.Parent_ID, o.ea_guid FROM t_package p " +
                              "LEFT JOIN t_object o ON o.Object_Type = 'Package' AND o.PDATA1 = CAST(p.Package_ID AS VARCHAR) WHERE p.Package_ID = @p0",
                r => new Package
                {
                    Id = r.GetInt32(0), Guid = r.GetString(1), Name = Text(r, 2), ParentID = r.GetInt32(3), IsModel = r.GetInt32(3) == 0,
                    Element = r.IsDBNull(4) ? null : new GuidItem { Guid = r.GetString(4), ObjType = ObjectType.otPackage }
                }, id);
            if (package != null && withCollection)
            {
                package.Packages.Items = Items("SELECT ea_guid FROM t_package WHERE Parent_ID = @p0", ObjectType.otPackage, id);
                package.Elements.Items = Items("SELECT ea_guid FROM t_object WHERE Package_ID = @p0 AND ParentID = 0 AND Object_Type <> 'Package'", ObjectType.otElement, id);
                package.Diagrams.Items = Items("SELECT ea_guid FROM t_diagram WHERE Package_ID = @p0", ObjectType.otDiagram, id);
            }

            return package;
        }

        public Element GetElementFor(GuidItem item, bool withCollection = false) => item == null ? null : GetElementByGuid(item.Guid, withCollection);

        public Element GetElementByGuid(string guid, bool withCollection) =>
            One("SELECT Object_ID FROM t_object WHERE ea_guid = @p0", r => r.GetInt32(0), guid) is int id and > 0 ? GetElementById(id, withCollection) : null;

        public Element GetElementById(int id, bool withCollection = false)
        {
            var element = One("SELECT Object_ID, ea_guid, Name, Package_ID, ParentID, Stereotype FROM t_object WHERE Object_ID = @p0",
                r => new Element
                {
                    Id = r.GetInt32(0), Guid = r.GetString(1), Name = Text(r, 2), PackageID = r.GetInt32(3), ParentID = r.GetInt32(4),
                    Stereotype = Text(r, 5)
                }, id);
            if (element == null)
                return null;
            element.StereotypeEx = StereotypesOf(element.Guid, element.Stereotype);
            element.TaggedValues = Many("SELECT Property, Value, Notes FROM t_objectproperties WHERE Object_ID = @p0 ORDER BY PropertyID",
                r => new TaggedValue { Name = Text(r, 0), Value = Text(r, 1), Notes = Text(r, 2) }, id);
            if (withCollection)
            {
                element.Elements.Items = Items("SELECT ea_guid FROM t_object WHERE ParentID = @p0", ObjectType.otElement, id);
                element.Connectors.Items = Items("SELECT ea_guid FROM t_connector WHERE Start_Object_ID = @p0 OR End_Object_ID = @p0", ObjectType.otConnector, id);
            }

            return element;
        }

        private Diagram GetDiagram(int id)
        {
            var diagram = One("SELECT Diagram_ID, ea_guid, Name, Package_ID, Stereotype FROM t_diagram WHERE Diagram_ID = @p0",
                r => new Diagram { Id = r.GetInt32(0), Guid = r.GetString(1), Name = Text(r, 2), PackageID = r.GetInt32(3), Stereotype = Text(r, 4) }, id);
            diagram?.StereotypeEx = StereotypesOf(diagram.Guid, diagram.Stereotype);
            diagram?.DiagramLinks = Many("SELECT ConnectorID FROM t_diagramlinks WHERE DiagramID = @p0", r => r.GetInt32(0), id);
            return diagram;
        }

        public Connector GetConnectorByGuid(string guid) =>
            One("SELECT Connector_ID FROM t_connector WHERE ea_guid = @p0", r => r.GetInt32(0), guid) is int id and > 0 ? GetConnectorById(id) : null;

        public Connector GetConnectorById(int id)
        {
            var connector = One("SELECT Connector_ID, ea_guid, Name, Start_Object_ID, End_Object_ID, Stereotype FROM t_connector WHERE Connector_ID = @p0",
                r => new Connector
                {
                    Id = r.GetInt32(0), Guid = r.GetString(1), Name = Text(r, 2), ClientID = r.GetInt32(3), SupplierID = r.GetInt32(4), Stereotype = Text(r, 5)
                }, id);
            connector?.StereotypeEx = StereotypesOf(connector.Guid, connector.Stereotype);
            return connector;
        }

        public MelteBex.Components.EAAddinFramework.Contracts.Types.Attribute GetAttributeByGuid(string guid) =>
            One("SELECT ID, ea_guid FROM t_attribute WHERE ea_guid = @p0",
                r => new MelteBex.Components.EAAddinFramework.Contracts.Types.Attribute { Id = r.GetInt32(0), Guid = r.GetString(1) }, guid);

        /// <summary>
        /// This always gives null, because the model here has no t_operation table, so GetObjByGuid
        /// can never return a method. EA's repository looks the method up by its GUID.
        /// </summary>
        public Method GetMethodByGuid(string guid) => null;

        #endregion

        #region changes

        public TaggedValue TaggedValue(string ownerGuid, ObjectType ownerType, string name, string value)
        {
            var added = Execute("INSERT INTO t_objectproperties (Object_ID, Property, Value, ea_guid) " +
                                "SELECT Object_ID, @p1, @p2, @p3 FROM t_object WHERE ea_guid = @p0", ownerGuid, name, value, NewGuid());
            return added == 0 ? new TaggedValue() : new TaggedValue { Name = name, Value = value };
        }

        public void Element(Element element)
        {
            Execute("UPDATE t_object SET Name = @p1, Stereotype = @p2 WHERE Object_ID = @p0", element.Id, element.Name, element.Stereotype);
            WriteStereotypes(element.Guid, element.StereotypeEx);
            Execute("DELETE FROM t_objectproperties WHERE Object_ID = @p0", element.Id);
            foreach (var tv in element.TaggedValues)
                Execute("INSERT INTO t_objectproperties (Object_ID, Property, Value, Notes, ea_guid) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    element.Id, tv.Name, tv.Value, tv.Notes, NewGuid());
        }

        public void Connector(Connector connector)
        {
            Execute("UPDATE t_connector SET Name = @p1, Stereotype = @p2 WHERE Connector_ID = @p0", connector.Id, connector.Name, connector.Stereotype);
            WriteStereotypes(connector.Guid, connector.StereotypeEx);
        }

        public void Diagram(Diagram diagram)
        {
            Execute("UPDATE t_diagram SET Name = @p1, Stereotype = @p2 WHERE Diagram_ID = @p0", diagram.Id, diagram.Name, diagram.Stereotype);
            WriteStereotypes(diagram.Guid, diagram.StereotypeEx);
        }

        public void TaggedValue(Element element, string name, string value, string notes) =>
            Execute("UPDATE t_objectproperties SET Value = @p2, Notes = @p3 WHERE Object_ID = @p0 AND Property = @p1", element.Id, name, value, notes);

        public void TaggedValue(Element element, TaggedValue taggedValue, string name, string value, string notes) =>
            Execute("UPDATE t_objectproperties SET Property = @p4, Value = @p2, Notes = @p3 WHERE Object_ID = @p0 AND Property = @p1",
                element.Id, taggedValue.Name, value, notes, name);

        void IRepositoryRemove.Element(Element element)
        {
            foreach (var connector in Many("SELECT Connector_ID FROM t_connector WHERE Start_Object_ID = @p0 OR End_Object_ID = @p0", r => r.GetInt32(0), element.Id))
                RemoveConnector(connector);
            Execute("DELETE FROM t_objectproperties WHERE Object_ID = @p0", element.Id);
            Execute("DELETE FROM t_diagramobjects WHERE Object_ID = @p0", element.Id);
            Execute("DELETE FROM t_xref WHERE Client IN (SELECT ea_guid FROM t_object WHERE Object_ID = @p0)", element.Id);
            Execute("DELETE FROM t_object WHERE Object_ID = @p0", element.Id);
        }

        void IRepositoryRemove.Connector(Connector connector) => RemoveConnector(connector.Id);

        /// <summary>Removes the package with everything in it.</summary>
        void IRepositoryRemove.Package(Package package)
        {
            foreach (var child in Many("SELECT Package_ID FROM t_package WHERE Parent_ID = @p0", r => r.GetInt32(0), package.Id))
                Remove.Package(new Package { Id = child });
            foreach (var element in Many("SELECT Object_ID FROM t_object WHERE Package_ID = @p0 OR (Object_Type = 'Package' AND PDATA1 = @p1)",
                         r => r.GetInt32(0), package.Id, package.Id.ToString()))
                Remove.Element(new Element { Id = element });
            foreach (var diagram in Many("SELECT Diagram_ID FROM t_diagram WHERE Package_ID = @p0", r => r.GetInt32(0), package.Id))
                Remove.Diagram(new Diagram { Id = diagram });
            Execute("DELETE FROM t_package WHERE Package_ID = @p0", package.Id);
        }

        void IRepositoryRemove.Diagram(Diagram diagram)
        {
            Execute("DELETE FROM t_diagramlinks WHERE DiagramID = @p0", diagram.Id);
            Execute("DELETE FROM t_diagramobjects WHERE Diagram_ID = @p0", diagram.Id);
            Execute("DELETE FROM t_xref WHERE Client IN (SELECT ea_guid FROM t_diagram WHERE Diagram_ID = @p0)", diagram.Id);
            Execute("DELETE FROM t_diagram WHERE Diagram_ID = @p0", diagram.Id);
        }

        private void RemoveConnector(int id)
        {
            Execute("DELETE FROM t_diagramlinks WHERE ConnectorID = @p0", id);
            Execute("DELETE FROM t_connectortag WHERE ElementID = @p0", id);
            Execute("DELETE FROM t_xref WHERE Client IN (SELECT ea_guid FROM t_connector WHERE Connector_ID = @p0)", id);
            Execute("DELETE FROM t_connector WHERE Connector_ID = @p0", id);
        }

        #endregion

        #region database

        /// <summary>The names in the object's t_xref stereotype list, comma separated; without a list, the Stereotype column.</summary>
        private string StereotypesOf(string guid, string stereotype)
        {
            var list = One("SELECT Description FROM t_xref WHERE Client = @p0 AND Name = 'Stereotypes'", r => Text(r, 0), guid);
            return string.IsNullOrEmpty(list) ? stereotype : string.Join(",", StereotypeList.Matches(list).Cast<Match>().Select(m => m.Groups["Name"].Value));
        }

        /// <summary>Writes the object's t_xref stereotype list from the comma-separated names, keeping the qualified names it had.</summary>
        private void WriteStereotypes(string guid, string stereotypes)
        {
            var qualifiedNames = StereotypeList.Matches(One("SELECT Description FROM t_xref WHERE Client = @p0 AND Name = 'Stereotypes'", r => Text(r, 0), guid) ?? "")
                .Cast<Match>().Where(m => m.Groups["FQName"].Success).GroupBy(m => m.Groups["Name"].Value).ToDictionary(g => g.Key, g => g.First().Groups["FQName"].Value);
            Execute("DELETE FROM t_xref WHERE Client = @p0 AND Name = 'Stereotypes'", guid);
            var names = (stereotypes ?? "").Split([','], StringSplitOptions.RemoveEmptyEntries);
            if (names.Length > 0)
                Execute("INSERT INTO t_xref (XrefID, Name, Type, Client, Description) VALUES (@p0, 'Stereotypes', 'element property', @p1, @p2)", NewGuid(), guid,
                    string.Concat(names.Select(n => $"@STEREO;Name={n};" + (qualifiedNames.TryGetValue(n, out var q) ? $"FQName={q};" : "") + "@ENDSTEREO;")));
        }

        private static string NewGuid() => "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";

        private static string Text(DbDataReader reader, int column) => reader.IsDBNull(column) ? null : reader.GetString(column);

        private List<GuidItem> Items(string sql, ObjectType type, int id) => Many(sql, r => new GuidItem { Guid = r.GetString(0), ObjType = type }, id);

        private T One<T>(string sql, Func<DbDataReader, T> map, params object[] args) => Many(sql, map, args).FirstOrDefault();

        private List<T> Many<T>(string sql, Func<DbDataReader, T> map, params object[] args)
        {
            using var connection = Open();
            using var command = Command(connection, sql, args);
            using var reader = command.ExecuteReader();
            var rows = new List<T>();
            while (reader.Read())
                rows.Add(map(reader));
            return rows;
        }

        private int Execute(string sql, params object[] args)
        {
            using var connection = Open();
            using var command = Command(connection, sql, args);
            return command.ExecuteNonQuery();
        }

        private NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] args)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (var i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return command;
        }

        #endregion
    }
}
