using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Contracts.ObjectStore;

namespace MelteBex.UniqueMint.Adapter.ReadEaDB;

/// <summary>
/// Readers over the raw EA tables.
/// </summary>
public static class EaDbReaderFactory
{
    /// <summary>Reads the model's rows (<see cref="EaSchema"/>) from the open connection.</summary>
    public static EaDbReader UmlModel(string providerName, DbConnection connection) => new EaDbReader(providerName, connection);
}

/// <summary>
/// The rows of an EA database as objects: identifier the row's ea_guid, meta info "EaTable", the value columns as properties of
/// namespace "EADB", the key columns as references to the rows they name ("Owner", "Source", "Target", "Represents"). A connector is
/// owned by its source element; a package's t_object row adds its columns to the package; t_xref's stereotype lists are a property.
/// </summary>
public sealed class EaDbReader : ReaderBase, IDisposable
{
    internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

    private readonly List<Identifier> _roots = new();
    private readonly Dictionary<(string Table, long Key), Identifier> _identifiers = new();

    internal EaDbReader(string providerName, DbConnection connection)
    {
        ProviderName = providerName;
        Connection = connection;
        ModelStore = new ModelStore();
        foreach (var table in EaSchema.All)
        {
            ReadTable(table);
        }

        ReadStereotypeLists();
    }

    public string ProviderName { get; }

    public DbConnection Connection { get; }

    public override ModelMetadata Metadata => new ModelMetadata(Connection.Database, Connection.DataSource, false);

    public override IEnumerable<Identifier> GetRootIdentifiers() => _roots;

    internal static string ToText(object value) => value switch
    {
        null or DBNull => null,
        DateTime date => date.ToString(DateFormat, CultureInfo.InvariantCulture),
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };

    private void ReadTable(EaTable table)
    {
        // All rows first, so that a row can refer to one of its own table read after it (an element nested in a later one).
        var rows = new List<object[]>();
        using (var command = Connection.CreateCommand())
        {
            var columns = new[] { table.Key, table.Guid ?? "NULL" }.Concat(table.ForeignKeys.Select(k => k.Column)).Concat(table.Columns.Select(c => c.Name));
            command.CommandText = $"SELECT {string.Join(", ", columns)} FROM {table.Name} ORDER BY {table.Key}";
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
                if (ToText(row[1]) is { } guid)
                {
                    _identifiers[(table.Name, Convert.ToInt64(row[0]))] = guid;
                }
            }
        }

        foreach (var row in rows)
        {
            var references = new Dictionary<string, Identifier>();
            for (var i = 0; i < table.ForeignKeys.Length; i++)
            {
                var foreignKey = table.ForeignKeys[i];
                if (row[2 + i] is not (null or DBNull) && _identifiers.TryGetValue((foreignKey.Table, Convert.ToInt64(row[2 + i])), out var target))
                {
                    references[foreignKey.Group] = target;
                }
            }

            var values = table.Columns.Select((c, i) => ToText(row[2 + table.ForeignKeys.Length + i])).ToArray();
            var guid = ToText(row[1]);
            if (table == EaSchema.Object && values[0] == "Package")
            {
                // The t_object row of a package: its tagged values hang on it; its columns belong to the package.
                AddPackageColumns(guid, table, values);
                continue;
            }

            var identifier = new Identifier(guid ?? GuidGenerator.GetGuid(new[] { table.Name }.Concat(references.Values.Select(r => r.Id)).ToArray()));
            _identifiers[(table.Name, Convert.ToInt64(row[0]))] = identifier;
            var builder = new IntermediateObjectBuilder(identifier);
            builder.MetaInfo.AddOrUpdateInfoTag(EaSchema.TableTag, table.Name);
            for (var i = 0; i < values.Length; i++)
            {
                if (values[i] != null)
                {
                    builder.AddOrUpdateProperty(table.Columns[i].Name, EaSchema.Namespace, values[i]);
                }
            }

            ModelStore.AddOrUpdate(builder.ToIntermediateObject());
            if (table == EaSchema.Connector && references.TryGetValue("Source", out var source))
            {
                references[EaSchema.OwnerGroup] = source;
            }

            foreach (var reference in references)
            {
                ModelStore.AddReference(new IntermediateReference(identifier, reference.Value, reference.Key));
            }

            if (table == EaSchema.Package && !references.ContainsKey(EaSchema.OwnerGroup))
            {
                _roots.Add(identifier);
            }
        }
    }

    private void AddPackageColumns(Identifier package, EaTable table, string[] values)
    {
        var packageObject = GetObject(package);
        if (packageObject == null)
        {
            return;
        }

        var builder = packageObject.ToBuilder();
        foreach (var column in new[] { "Stereotype", "Status", "Version", "Author" })
        {
            var value = values[Array.FindIndex(table.Columns, c => c.Name == column)];
            if (value != null)
            {
                builder.AddOrUpdateProperty(column, EaSchema.Namespace, value);
            }
        }

        ModelStore.AddOrUpdate(builder.ToIntermediateObject());
    }

    private void ReadStereotypeLists()
    {
        using var command = Connection.CreateCommand();
        command.CommandText = $"SELECT Client, {EaSchema.XrefColumn} FROM t_xref WHERE Name = {EaDbCommands.AddParameter(command, ProviderName, "Stereotypes")} ORDER BY XrefID";
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            var row = GetObject(ToText(reader.GetValue(0)));
            if (row != null && !reader.IsDBNull(1))
            {
                ModelStore.AddOrUpdate(row.AddOrUpdateProperty(EaSchema.XrefColumn, EaSchema.XrefNamespace, reader.GetString(1)));
            }
        }
    }

    public void Dispose()
    {
        // The connection belongs to the caller.
    }
}
