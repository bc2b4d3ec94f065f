/*
 * Writes the changes between two revisions of a repository into an EA database. UmlEaDbWriter.Save
 * builds read-only views of both revisions, diffs them, converts each view with the converter
 * factory and passes them to EaDbTransactionCoordinator, which calls ConfirmChanges and then
 * Execute. Execute runs all tasks in one transaction and picks each row's EaTable from its
 * "EaTable" meta info, and EaDbCommands then inserts, updates or deletes the row. EaDbCommands
 * turns references into integer keys by looking rows up by GUID inside that same transaction,
 * keeps a package's t_object row and each row's t_xref stereotype list in step, and sends every
 * value as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Adapter.ReadEaDB.TransactionBuilder;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.ModelViews;

namespace MelteBex.UniqueMint.Adapter.ReadEaDB;

/// <summary>
/// Writes EA rows (objects as <see cref="EaDbReader"/> yields them) into the database: inserts, updates and deletes by ea_guid,
/// turning references into EA's integer keys. Values go as parameters.
/// </summary>
public abstract class EaDbWriterBase
{
    /// <summary>Asked with the tasks before anything is written; false writes nothing.</summary>
    public delegate bool ConfirmChangesHandler(IEnumerable<IWriteTask> updateTasks, IEnumerable<IWriteTask> createTasks, IEnumerable<IWriteTask> deleteTasks);

    private readonly ConfirmChangesHandler _confirmChangesHandler;

    protected EaDbWriterBase(string providerName, DbConnection connection, ConfirmChangesHandler confirmChangesHandler)
    {
        ProviderName = providerName;
        Connection = connection;
        _confirmChangesHandler = confirmChangesHandler;
    }

    public string ProviderName { get; }

    public DbConnection Connection { get; }

    /// <summary>
    /// With no handler the answer is true, so every change is written.
    /// </summary>
    internal bool ConfirmChanges(IEnumerable<IWriteTask> updateTasks, IEnumerable<IWriteTask> createTasks, IEnumerable<IWriteTask> deleteTasks)
        => _confirmChangesHandler?.Invoke(updateTasks, createTasks, deleteTasks) ?? true;

    /// <summary>Runs the tasks in their order in one transaction.</summary>
    internal void Execute(IReadOnlyList<IWriteTask> tasks, SaveOptions saveOptions)
    {
        // Commit is only reached after every task has run, so an exception or a cancellation
        // leaves the transaction uncommitted when it is disposed.
        using var transaction = Connection.BeginTransaction();
        // All commands share this transaction, so a key lookup sees rows inserted by earlier
        // tasks; this is why owners must come before what they own.
        var commands = new EaDbCommands(ProviderName, Connection, transaction);
        for (var i = 0; i < tasks.Count; i++)
        {
            // Cancellation is checked before each task, so a request stops the loop before the
            // next command is sent.
            saveOptions?.CancellationToken.ThrowIfCancellationRequested();
            var task = tasks[i];
            var table = EaSchema.Get(task.MetaInfo.GetInfoTag(EaSchema.TableTag));
            // Tasks whose table tag names no known EA table, or which carry no object, are skipped
            // and report no progress.
            if (table == null || task is not IElementWriteTask { IntermediateObject: { } row })
            {
                continue;
            }

            switch (task.CommandType)
            {
                case TaskType.Create or TaskType.CreateObject:
                    commands.Insert(table, row, task.IntermediateReferences);
                    break;
                case TaskType.Update:
                    commands.Update(table, row, task.IntermediateReferences);
                    break;
                case TaskType.Delete or TaskType.DeleteObject:
                    commands.Delete(table, row, task.IntermediateReferences);
                    break;
            }

            // Progress counts from one: the third of ten tasks reports 3 of 10.
            saveOptions?.OnSaveProgress?.Invoke(table.Name, i + 1, tasks.Count);
        }

        transaction.Commit();
    }
}

/// <summary>
/// Writes the changes between two revisions of a repository into the EA database: both are converted with the converter factory
/// (UML to EA rows) and compared by <see cref="EaDbTransactionCoordinator"/>.
/// </summary>
public class UmlEaDbWriter : EaDbWriterBase, IWriteAdapter
{
    /// <summary>
    /// Applied to each revision's view to turn its UML objects into EA rows.
    /// </summary>
    private readonly Func<IModelReader, IModelReader> _converterFactory;

    public UmlEaDbWriter(string filePath, DbConnection connection, Func<IModelReader, IModelReader> converterFactory, ConfirmChangesHandler confirmChangesHandler)
        : base(filePath, connection, confirmChangesHandler)
    {
        _converterFactory = converterFactory;
    }

    public virtual ISet<Identifier> Save(IIntermediateRepository repository, ObjectId from, ObjectId to, SaveOptions saveOptions)
    {
        // Equal revisions have no changes, so nothing is written and no identifier is unresolved.
        if (from == to)
        {
            return new HashSet<Identifier>();
        }

        var viewFrom = new ReadOnlySelectiveView(repository, from, ReferenceConstraints.Default);
        var viewTo = new ReadOnlySelectiveView(repository, to, ReferenceConstraints.Default);
        var identifiers = repository.Diff(viewFrom, viewTo);
        // The coordinator returns the identifiers it could not resolve.
        return new EaDbTransactionCoordinator(_converterFactory(viewFrom), _converterFactory(viewTo), this).Write(identifiers, saveOptions);
    }
}

/// <summary>
/// The SQL of one write: rows are found by ea_guid (diagram objects and links by the two rows they join); references become the
/// integer keys of the rows they name.
/// </summary>
internal sealed class EaDbCommands
{
    private readonly string _providerName;
    private readonly DbConnection _connection;
    /// <summary>
    /// Every command made by Create is enlisted in this transaction.
    /// </summary>
    private readonly DbTransaction _transaction;

    public EaDbCommands(string providerName, DbConnection connection, DbTransaction transaction)
    {
        _providerName = providerName;
        _connection = connection;
        _transaction = transaction;
    }

    /// <summary>Adds a parameter and returns its placeholder: named for Npgsql, "?" for OLE DB and ODBC.</summary>
    public static string AddParameter(DbCommand command, string providerName, object value)
    {
        var parameter = command.CreateParameter();
        // Names are numbered by the parameters already on the command (p0, p1, …), so names within
        // one command never clash.
        parameter.ParameterName = "p" + command.Parameters.Count.ToString(CultureInfo.InvariantCulture);
        parameter.Value = value ?? DBNull.Value;
        command.Parameters.Add(parameter);
        // A "?" placeholder is positional, so parameters must be added in the order their
        // placeholders appear in the SQL.
        return providerName == EaDbConnectionProvider.NpgsqlProviderName ? "@" + parameter.ParameterName : "?";
    }

    public void Insert(EaTable table, IIntermediateObject row, IEnumerable<IntermediateReference> references)
    {
        var values = Values(table, row, references);
        if (table.Guid != null)
        {
            // Tables without a GUID column are later found only by their key columns.
            values[table.Guid] = row.Identifier.Id;
        }

        InsertRow(table.Name, values);
        // Parent_ID comes from KeyOf, so a package with no owning package gets 0 and no t_object
        // row.
        if (table == EaSchema.Package && values["Parent_ID"] is int parent and > 0)
        {
            // A package below another one has a t_object row of its own, which its tagged values hang on.
            var packageRow = PackageColumns(row, values["Name"], parent);
            packageRow["Object_Type"] = "Package";
            packageRow["ParentID"] = 0;
            packageRow["ea_guid"] = row.Identifier.Id;
            // PDATA1 holds the new package's own key as text. It is read back by GUID after the
            // insert, e.g. key 42 gives "42".
            packageRow["PDATA1"] = KeyOf(EaSchema.Package, row.Identifier).ToString(CultureInfo.InvariantCulture);
            InsertRow("t_object", packageRow);
        }

        WriteStereotypeList(table, row);
    }

    public void Update(EaTable table, IIntermediateObject row, IEnumerable<IntermediateReference> references)
    {
        var values = Values(table, row, references);
        // Condition placeholders are numbered after the SET values. For t_package (five value
        // columns plus Parent_ID) the SET uses p0 to p5 and the condition "ea_guid = {6}" takes
        // p6.
        var where = Where(table, row, references, values.Count, out var whereValues);
        Execute(values.Values.Concat(whereValues).ToArray(), p => $"UPDATE {table.Name} SET {Assignments(values.Keys, p)} WHERE {string.Format(where, p)}");
        if (table == EaSchema.Package)
        {
            var packageRow = PackageColumns(row, values["Name"], values["Parent_ID"]);
            // PackageColumns has six entries, so the GUID and "Package" fill the placeholders at
            // indexes 6 and 7.
            Execute(packageRow.Values.Concat([row.Identifier.Id, "Package"]).ToArray(),
                p => $"UPDATE t_object SET {Assignments(packageRow.Keys, p)} WHERE ea_guid = {p[packageRow.Count]} AND Object_Type = {p[packageRow.Count + 1]}");
        }

        WriteStereotypeList(table, row);
    }

    public void Delete(EaTable table, IIntermediateObject row, IEnumerable<IntermediateReference> references)
    {
        var where = Where(table, row, references, 0, out var whereValues);
        // Rows without a GUID column are deleted by their key columns, and nothing else is removed
        // for them.
        Execute(whereValues, p => $"DELETE FROM {table.Name} WHERE {string.Format(where, p)}");
        if (table.Guid == null)
        {
            return;
        }

        if (table == EaSchema.Package)
        {
            Execute([row.Identifier.Id, "Package"], p => $"DELETE FROM t_object WHERE ea_guid = {p[0]} AND Object_Type = {p[1]}");
        }

        // This removes every t_xref row whose Client is the row's GUID, not only its stereotype
        // list.
        Execute([row.Identifier.Id], p => $"DELETE FROM t_xref WHERE Client = {p[0]}");
    }

    /// <summary>The value columns from the row's properties (missing ones cleared) and the key columns from its references.</summary>
    private Dictionary<string, object> Values(EaTable table, IIntermediateObject row, IEnumerable<IntermediateReference> references)
    {
        // A column with no property becomes null, so an update clears it.
        var values = table.Columns.ToDictionary(c => c.Name, c => Typed(c, row.GetPropertyValue(c.Name, EaSchema.Namespace)));
        // Only references leaving this row count. When a group has several, the first target wins.
        var targets = references.Where(r => r.Source == row.Identifier).GroupBy(r => r.GroupName).ToDictionary(g => g.Key, g => g.First().Target);
        if (table == EaSchema.Object)
        {
            // The owner is a package (Package_ID) or an element (ParentID, and its package).
            var owner = targets.TryGetValue(EaSchema.OwnerGroup, out var ownerId) ? ownerId : null;
            var package = KeyOf(EaSchema.Package, owner);
            // The owner is first looked up as a package and only then as an element.
            var parent = package > 0 ? 0 : KeyOf(EaSchema.Object, owner);
            // An element owned by element 17, which sits in package 3, gets Package_ID 3 and
            // ParentID 17. With no owner, both are 0.
            values["Package_ID"] = parent > 0 ? Scalar("SELECT Package_ID FROM t_object WHERE Object_ID = {0}", parent) : package;
            values["ParentID"] = parent;
            // Returning here skips the loop below, since both key columns are already set.
            return values;
        }

        foreach (var foreignKey in table.ForeignKeys)
        {
            // A missing reference or an unknown target gives key 0.
            values[foreignKey.Column] = KeyOf(EaSchema.Get(foreignKey.Table), targets.TryGetValue(foreignKey.Group, out var target) ? target : null);
        }

        return values;
    }

    /// <summary>The condition finding the row, its placeholders numbered from <paramref name="first"/>.</summary>
    private string Where(EaTable table, IIntermediateObject row, IEnumerable<IntermediateReference> references, int first, out object[] values)
    {
        if (table.Guid != null)
        {
            values = [row.Identifier.Id];
            return table.Guid + " = {" + first + "}";
        }

        var keys = Values(table, row, references);
        values = table.ForeignKeys.Select(k => keys[k.Column]).ToArray();
        // A diagram object gives "Diagram_ID = {n} AND Object_ID = {n+1}", with both keys resolved
        // as in Values.
        return string.Join(" AND ", table.ForeignKeys.Select((k, i) => k.Column + " = {" + (first + i) + "}"));
    }

    /// <summary>
    /// Columns and placeholders are paired by position. Keys and Values of one unchanged dictionary
    /// enumerate in the same order.
    /// </summary>
    private static string Assignments(IEnumerable<string> columns, string[] placeholders) => string.Join(", ", columns.Select((c, i) => c + " = " + placeholders[i]));

    /// <summary>The columns a package's t_object row shares with the package.</summary>
    private static Dictionary<string, object> PackageColumns(IIntermediateObject row, object name, object parent)
    {
        var packageRow = new Dictionary<string, object> { ["Name"] = name, ["Package_ID"] = parent };
        foreach (var column in new[] { "Stereotype", "Status", "Version", "Author" })
        {
            // These are the raw property texts, not converted by Typed.
            packageRow[column] = row.GetPropertyValue(column, EaSchema.Namespace);
        }

        return packageRow;
    }

    private void InsertRow(string table, Dictionary<string, object> values)
        => Execute(values.Values.ToArray(), p => $"INSERT INTO {table} ({string.Join(", ", values.Keys)}) VALUES ({string.Join(", ", p)})");

    /// <summary>Keeps t_xref's stereotype list of the row in step with the row's property.</summary>
    private void WriteStereotypeList(EaTable table, IIntermediateObject row)
    {
        // Rows without a GUID and tagged-value rows keep no stereotype list.
        if (table.Guid == null || EaSchema.IsTagTable(table.Name))
        {
            return;
        }

        // The old list is always removed first, so an empty property leaves the row with no list.
        Execute([row.Identifier.Id, "Stereotypes"], p => $"DELETE FROM t_xref WHERE Client = {p[0]} AND Name = {p[1]}");
        var list = row.GetPropertyValue(EaSchema.XrefColumn, EaSchema.XrefNamespace);
        if (!string.IsNullOrEmpty(list))
        {
            InsertRow("t_xref", new Dictionary<string, object>
            {
                ["XrefID"] = Guid.NewGuid().ToString("B").ToUpperInvariant(), ["Name"] = "Stereotypes", ["Type"] = "element property", ["Client"] = row.Identifier.Id, [EaSchema.XrefColumn] = list,
            });
        }
    }

    /// <summary>The integer key of the row with this GUID in the table, or 0.</summary>
    private int KeyOf(EaTable table, Identifier identifier)
        => identifier == null || table == null ? 0 : Scalar($"SELECT {table.Key} FROM {table.Name} WHERE {table.Guid} = {{0}}", identifier.Id);

    private int Scalar(string sql, object value)
    {
        using var command = Create();
        // KeyOf writes "{{0}}" in its interpolated string to leave a literal {0}, which is filled
        // here with the placeholder.
        command.CommandText = string.Format(sql, EaDbCommands.AddParameter(command, _providerName, value));
        var result = command.ExecuteScalar();
        // No row or a NULL key gives 0, which callers treat as no key.
        return result is null or DBNull ? 0 : Convert.ToInt32(result, CultureInfo.InvariantCulture);
    }

    private void Execute(object[] values, Func<string[], string> sql)
    {
        using var command = Create();
        // Parameters are added in value order, which the SQL builder must follow for positional
        // placeholders.
        command.CommandText = sql(values.Select(v => AddParameter(command, _providerName, v)).ToArray());
        command.ExecuteNonQuery();
    }

    private DbCommand Create()
    {
        var command = _connection.CreateCommand();
        command.Transaction = _transaction;
        return command;
    }

    private static object Typed(EaColumn column, string value)
    {
        if (value == null)
        {
            return null;
        }

        // An unparsable integer or date becomes null and clears the column: "12" on an 'i' column
        // gives 12, while "abc" gives null. Dates get Unspecified kind. Text passes unchanged.
        return column.Type switch
        {
            'i' => int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : null,
            'd' => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? DateTime.SpecifyKind(date, DateTimeKind.Unspecified) : null,
            _ => value,
        };
    }
}
