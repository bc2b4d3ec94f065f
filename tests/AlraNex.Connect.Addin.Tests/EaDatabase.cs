using System;
using System.IO;
using EnterpriseArchitect;
using Npgsql;

namespace AlraNex.Connect.Addin.Tests
{
    /// <summary>
    /// A fresh EA database made from stubs/EnterpriseArchitect's schema and sample model, and the EA stand-in's repository over it.
    /// The server comes from EA_TEST_POSTGRES (an Npgsql connection string; default: 127.0.0.1:5432, postgres/postgres).
    /// </summary>
    public sealed class EaDatabase : IDisposable
    {
        public const string ModelPackage = "{6F1A2B3C-0000-4000-8000-000000000001}";
        public const string RequirementsPackage = "{6F1A2B3C-0000-4000-8000-000000000002}";
        public const string Login = "{6F1A2B3C-0000-4000-8000-000000000010}";
        public const string AuditLog = "{6F1A2B3C-0000-4000-8000-000000000012}";
        public const string RequirementsDiagram = "{6F1A2B3C-0000-4000-8000-000000000040}";

        private readonly string _server = Environment.GetEnvironmentVariable("EA_TEST_POSTGRES") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres";
        private readonly string _name = "ea_addin_test_" + Guid.NewGuid().ToString("N");

        public EaDatabase()
        {
            Sql(_server, $"CREATE DATABASE {_name}");
            var database = _database = new NpgsqlConnectionStringBuilder(_server) { Database = _name }.ConnectionString;
            var folder = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/EnterpriseArchitect");
            Sql(database, File.ReadAllText(Path.Combine(folder, "ea_schema.sql")) + File.ReadAllText(Path.Combine(folder, "ea_sample.sql")));
            Repository = new EaRepository(database, "EA test");
        }

        public EaRepository Repository { get; }

        private readonly string _database;

        /// <summary>A change made in EA, as SQL on the model's tables.</summary>
        public void Execute(string sql) => Sql(_database, sql);

        private static void Sql(string connectionString, string sql)
        {
            using var connection = new NpgsqlConnection(connectionString);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            // A job's EA wrapper keeps its connection (WrapperBase releases it in ClearModel only).
            Sql(_server, $"DROP DATABASE IF EXISTS {_name} WITH (FORCE)");
        }
    }
}
