/*
 * Runs the wrapper against a PostgreSQL database made fresh for each test: the constructor creates
 * a uniquely named database and fills it from the schema and sample scripts, Dispose drops it, and
 * LoadAsync returns a loaded and migrated TestEaWrapper built on EA's form of its connection
 * string. The tests read the sample model through the wrapper's facade, reload and diff two
 * baselines, edit and save in a counting pass and then a writing pass while checking rows with
 * plain SQL, and resolve file and database connection strings. Sql runs one statement on its own
 * connection and returns the first value as a string.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.DataModels.MyUml.DiagramInterchange;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Adapter.ReadEaDB.Configuration;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.ModelViews;
using Npgsql;
using Xunit;

namespace AlraNex.Connect.Sync.Tests;

/// <summary>
/// 002's EnterpriseArchitectWrapperBase over an EA database on PostgreSQL, created per test from stubs/EnterpriseArchitect's schema
/// and sample model. The server comes from EA_TEST_POSTGRES (an Npgsql connection string; default: 127.0.0.1:5432, postgres/postgres).
/// </summary>
public sealed class EaDatabaseTests : IDisposable
{
    /// <summary>
    /// GUIDs of rows in the sample script: the package, which is also handed to the wrapper, and
    /// two elements inside it.
    /// </summary>
    private const string RequirementsPackage = "{6F1A2B3C-0000-4000-8000-000000000002}";
    private const string Login = "{6F1A2B3C-0000-4000-8000-000000000010}";
    private const string AuditLog = "{6F1A2B3C-0000-4000-8000-000000000012}";

    private readonly NpgsqlConnectionStringBuilder _database;

    public EaDatabaseTests()
    {
        var server = new NpgsqlConnectionStringBuilder(Environment.GetEnvironmentVariable("EA_TEST_POSTGRES") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres");
        // The "N" format gives 32 hex digits without dashes, so the name works unquoted in the
        // CREATE and DROP statements.
        _database = new NpgsqlConnectionStringBuilder(server.ConnectionString) { Database = "ea_test_" + Guid.NewGuid().ToString("N") };
        Sql(server.ConnectionString, $"CREATE DATABASE {_database.Database}");
        // Five levels up from the output directory to the scripts; schema and sample are joined
        // and run as one command.
        var folder = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/EnterpriseArchitect");
        Sql(_database.ConnectionString, File.ReadAllText(Path.Combine(folder, "ea_schema.sql")) + File.ReadAllText(Path.Combine(folder, "ea_sample.sql")));
    }

    /// <summary>EA's form of the repository's connection string (ODBC keys, the DSN named like the database).</summary>
    private string EaConnectionString
        => $"EA test --- DBType=4;Connect=Provider=MSDASQL.1;Persist Security Info=False;Data Source={_database.Database};Server={_database.Host};Port={_database.Port};User ID={_database.Username};Pwd={_database.Password};LazyLoad=1;";

    [Fact]
    public async Task LoadsTheSampleModelAndReadsItAgainWithoutDifference()
    {
        using var wrapper = await LoadAsync();
        var package = wrapper.Facade.GetModelObject<IMyPackage>(RequirementsPackage);
        Assert.Equal("FromEa", package.GetTaggedValueByName("direction").Single().Value);
        var login = package.OwnedElements.OfType<IMyNamedElement>().Single(e => e.Name == "Login");
        Assert.True(login.HasStereotype("Requirements::functional"));
        Assert.Equal("High", login.GetTaggedValueByName("Priority").Single().Value);
        var timeout = package.OwnedElements.OfType<IMyClass>().Single(e => e.Name == "Session timeout");
        var connector = (IMyRelationship)timeout.Outgoings.Single();
        Assert.Equal(["Session timeout", "Login"], connector.RelatedElements.Cast<IMyNamedElement>().Select(e => e.Name));
        Assert.Equal("Timeout applies to logged-in sessions", connector.GetTaggedValueByName("Rationale").Single().Value);
        var diagram = package.OwnedElements.OfType<IMyDiagram>().Single();
        Assert.Equal(["Login", "Session timeout"], diagram.GraphNodes.Select(n => ((IMyNamedElement)n.Element).Name));
        Assert.Same(connector, diagram.GraphEdges.Single().Element);

        // Baseline revision of the first load; after the second load, views of the repository at
        // both revisions must show no difference.
        var first = wrapper.Changes.RevisionOfBaseline;
        await wrapper.LoadModelAsync();
        Assert.Empty(wrapper.Repository.Diff(new ReadOnlySelectiveView(wrapper.Repository, first, ReferenceConstraints.Default),
            new ReadOnlySelectiveView(wrapper.Repository, wrapper.Changes.RevisionOfBaseline, ReferenceConstraints.Default)));
    }

    [Fact]
    public async Task WritesChangesOnlyWhenConfirmed()
    {
        using var wrapper = await LoadAsync();
        var package = wrapper.Facade.GetModelObject<IMyPackage>(RequirementsPackage);
        var login = wrapper.Facade.GetModelObject<IMyNamedElement>(Login);
        login.Name = "Sign in";
        login.AddOrUpdateTaggedValue("Priority", "Low");
        var added = package.OwningFacade.CreateNewModelObject<IMyClass>(package.Identifier, "{6F1A2B3C-0000-4000-8000-0000000000A0}");
        added.Name = "Password rules";
        wrapper.Facade.GetModelObject(AuditLog).Delete();
        // Moves the change set's revision to the view's current one, after all the edits above.
        wrapper.Changes.Revision = wrapper.Facade.ModelView.CurrentRevision;

        // The counting pass: the confirm handler says no, nothing is written.
        await wrapper.SaveAsync(false);
        // One update is counted for these edits, and the row still reads Login|High with three
        // elements in the package.
        Assert.Equal(1, wrapper.Changes.UpdateCount);
        Assert.Equal("Login|High|3", Rows());

        await wrapper.SaveAsync(true);
        // After writing, the count stays at three: Password rules was added and AuditLog removed.
        Assert.Equal("Sign in|Low|3", Rows());
        // The new class lands under Package_ID 2, the same package Rows counts.
        Assert.Equal("2", Sql(_database.ConnectionString, "SELECT Package_ID FROM t_object WHERE Name = 'Password rules'"));
        Assert.Equal("0", Sql(_database.ConnectionString, $"SELECT COUNT(*) FROM t_object WHERE ea_guid = '{AuditLog}'"));

        // The rows read back give the model as it was saved.
        using var reread = await LoadAsync();
        Assert.Equal(["Sign in", "Session timeout", "Password rules"], reread.Facade.GetModelObject<IMyPackage>(RequirementsPackage).OwnedElements.OfType<IMyClass>().Select(e => e.Name));
    }

    [Fact]
    public void ResolvesFileAndDbmsConnectionStringsAsTheirCallersRead()
    {
        // A relative .qea path resolves as a file of type Qea, and its link names the file.
        var file = EaDbConnectionProvider.ResolveConnectionString(Path.Combine("models", "Model.qea"), true);
        Assert.True(file.IsFile && file.EaFileType == EaFileType.Qea);
        Assert.Contains("Model.qea", new EALinkGenerator(Path.Combine("models", "Model.qea"), false).BuildEALink("{A}"));

        // The DBMS string resolves to the Npgsql provider with the Data Source as its database,
        // and yields no link.
        var dbms = EaDbConnectionProvider.ResolveConnectionString(EaConnectionString, true);
        Assert.False(dbms.IsFile || dbms.IsShortcut);
        Assert.Equal(("Npgsql", _database.Database), (dbms.ProviderName, new NpgsqlConnectionStringBuilder(dbms.ConnectionString).Database));
        Assert.True(new EALinkGenerator(EaConnectionString, false).IsEmptyLink);
    }

    public void Dispose()
    {
        // Pooled connections to the test database are closed first; the drop runs from the
        // postgres database, and WITH (FORCE) ends any session still attached.
        NpgsqlConnection.ClearAllPools();
        Sql(new NpgsqlConnectionStringBuilder(_database.ConnectionString) { Database = "postgres" }.ConnectionString, $"DROP DATABASE IF EXISTS {_database.Database} WITH (FORCE)");
    }

    private async Task<TestEaWrapper> LoadAsync()
    {
        var wrapper = new TestEaWrapper(EaConnectionString);
        await wrapper.LoadModelAsync();
        wrapper.Migrate(null);
        return wrapper;
    }

    /// <summary>Login's name, its Priority and how many elements the package holds.</summary>
    private string Rows() => Sql(_database.ConnectionString,
        $"SELECT o.Name || '|' || p.Value || '|' || (SELECT COUNT(*) FROM t_object WHERE Package_ID = 2) FROM t_object o JOIN t_objectproperties p ON p.Object_ID = o.Object_ID WHERE o.ea_guid = '{Login}' AND p.Property = 'Priority'");

    private static string Sql(string connectionString, string sql)
    {
        using var connection = new NpgsqlConnection(connectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        // ExecuteScalar gives the first column of the first row; null or DBNull, as for CREATE
        // DATABASE, becomes an empty string.
        return Convert.ToString(command.ExecuteScalar());
    }

    private sealed class TestEaWrapper(string connectionString)
        : EnterpriseArchitectWrapperBase<int>(connectionString, RequirementsPackage, "NonEa", "CbType", "cb_id", null, null, CancellationToken.None)
    {
        /// <summary>
        /// Makes the base SaveAsync callable; with false the second test sees only counting, with
        /// true the rows change.
        /// </summary>
        public new Task SaveAsync(bool saveEnabled) => base.SaveAsync(saveEnabled);
    }
}
