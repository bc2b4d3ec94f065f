using Npgsql;

namespace AlraNex.Connect.Codebeamer.Tests;

/// <summary>
/// An EA model database on the local PostgreSQL server (EA_TEST_POSTGRES, default 127.0.0.1:5432 postgres/postgres), made
/// from stubs/EnterpriseArchitect's schema and sample model and dropped at the end.
/// </summary>
public sealed class EaDatabase : IDisposable
{
    private readonly NpgsqlConnectionStringBuilder _builder = new(Environment.GetEnvironmentVariable("EA_TEST_POSTGRES") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres");
    private readonly string _name = "ea_cb_" + Guid.NewGuid().ToString("N");

    public EaDatabase()
    {
        Execute("postgres", $"CREATE DATABASE {_name}");
        var folder = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/EnterpriseArchitect");
        Execute(_name, File.ReadAllText(Path.Combine(folder, "ea_schema.sql")) + File.ReadAllText(Path.Combine(folder, "ea_sample.sql")));
    }

    /// <summary>EA's connection string of the repository.</summary>
    public string EaConnectionString
        => $"EA test --- DBType=4;Connect=Provider=MSDASQL.1;Persist Security Info=False;Data Source={_name};Server={_builder.Host};Port={_builder.Port};User ID={_builder.Username};Pwd={_builder.Password};LazyLoad=1;";

    /// <summary>The EA stand-in's repository over the database.</summary>
    public EnterpriseArchitect.EaRepository Repository
        => new(new NpgsqlConnectionStringBuilder(_builder.ConnectionString) { Database = _name }.ConnectionString, "EA test");

    public string Execute(string database, string sql)
    {
        using var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(_builder.ConnectionString) { Database = database }.ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        return command.ExecuteScalar()?.ToString();
    }

    public string Query(string sql) => Execute(_name, sql);

    public void Dispose()
    {
        NpgsqlConnection.ClearAllPools();
        Execute("postgres", $"DROP DATABASE IF EXISTS {_name} WITH (FORCE)");
    }
}
