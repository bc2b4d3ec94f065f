using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelteBex.UniqueMint.Adapter.ReadEaDB.Configuration;
using Npgsql;

namespace MelteBex.UniqueMint.Adapter.ReadEaDB;

/// <summary>
/// Resolves EA connection strings and opens the model's database.
/// </summary>
public static class EaDbConnectionProvider
{
    public const string NpgsqlProviderName = "Npgsql";

    private const string ShortcutPrefix = "EAConnectString:";
    private const string DbmsSeparator = "--- ";
    private const string ConnectKey = "Connect=";

    // EA's DBType of a PostgreSQL repository.
    private const string PostgreSqlDbType = "4";

    /// <summary>
    /// As <see cref="ResolveConnectionString(string, bool)"/>; a <paramref name="password"/> given replaces the one of a DBMS
    /// connection (EA keeps it out of the connection string when "Persist Security Info" is off).
    /// </summary>
    public static ConnectionInfo ResolveConnectionString(string? password, string eaConnectionString, bool inspectOnly)
    {
        var info = ResolveConnectionString(eaConnectionString, inspectOnly);
        if (password == null || info.IsFile)
        {
            return info;
        }

        var builder = new DbConnectionStringBuilder { ConnectionString = info.ConnectionString };
        builder[info.ProviderName == NpgsqlProviderName ? "Password" : "Pwd"] = password;
        return new ConnectionInfo { ConnectionString = builder.ConnectionString, IsShortcut = info.IsShortcut, EaFileType = info.EaFileType, ProviderName = info.ProviderName };
    }

    /// <summary>
    /// Classifies a connection string: a file path by its extension (a .eap/.eapx file whose text starts with "EAConnectString:" is a
    /// shortcut to the connection string it holds), otherwise "name --- DBType=n;Connect=Provider=…;…" of a DBMS repository.
    /// <paramref name="inspectOnly"/> resolves a shortcut's target only as far as classifying it.
    /// </summary>
    public static ConnectionInfo ResolveConnectionString(string eaConnectionString, bool inspectOnly)
    {
        if (eaConnectionString == null)
        {
            throw new ArgumentNullException(nameof(eaConnectionString));
        }

        var text = eaConnectionString.Trim();
        if (text.IndexOf(DbmsSeparator, StringComparison.Ordinal) < 0 && text.IndexOf(ConnectKey, StringComparison.OrdinalIgnoreCase) < 0)
        {
            var fileType = Path.GetExtension(text).TrimStart('.').ToLowerInvariant() switch
            {
                "eap" => EaFileType.Eap,
                "eapx" => EaFileType.Eapx,
                "qea" => EaFileType.Qea,
                "qeax" => EaFileType.Qeax,
                "feap" => EaFileType.Feap,
                _ => EaFileType.None,
            };
            if (fileType is EaFileType.Eap or EaFileType.Eapx && TryReadShortcut(text, out var target))
            {
                var resolved = ResolveConnectionString(target, inspectOnly);
                return new ConnectionInfo { ConnectionString = resolved.ConnectionString, IsFile = false, IsShortcut = true, EaFileType = fileType, ProviderName = resolved.ProviderName };
            }

            return new ConnectionInfo
            {
                ConnectionString = text,
                IsFile = fileType != EaFileType.None,
                EaFileType = fileType,
                ProviderName = fileType switch
                {
                    EaFileType.Qea or EaFileType.Qeax => "System.Data.SQLite",
                    EaFileType.Feap => "FirebirdSql.Data.FirebirdClient",
                    _ => "System.Data.OleDb",
                },
            };
        }

        // "DBType=n;Connect=<OLE DB connection string>": everything after "Connect=" is the provider's connection string.
        var dbms = text.Substring(text.IndexOf(DbmsSeparator, StringComparison.Ordinal) is var i and >= 0 ? i + DbmsSeparator.Length : 0);
        var connectIndex = dbms.IndexOf(ConnectKey, StringComparison.OrdinalIgnoreCase);
        var connect = connectIndex < 0 ? dbms : dbms.Substring(connectIndex + ConnectKey.Length);
        var dbType = dbms.Substring(0, Math.Max(connectIndex, 0)).Split(';').Select(p => p.Trim())
            .FirstOrDefault(p => p.StartsWith("DBType=", StringComparison.OrdinalIgnoreCase))?.Substring("DBType=".Length);
        if (dbType == PostgreSqlDbType)
        {
            return new ConnectionInfo { ConnectionString = ToNpgsqlConnectionString(connect), EaFileType = EaFileType.None, ProviderName = NpgsqlProviderName };
        }

        var provider = connect.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("Provider=", StringComparison.OrdinalIgnoreCase));
        var isOdbc = provider?.IndexOf("MSDASQL", StringComparison.OrdinalIgnoreCase) >= 0;
        return new ConnectionInfo { ConnectionString = connect, IsFile = false, EaFileType = EaFileType.None, ProviderName = isOdbc ? "System.Data.Odbc" : "System.Data.OleDb" };
    }

    /// <summary>Opens a connection of its own to the model's database.</summary>
    public static async Task<DbConnection> OpenNewDbConnectionAsync(ConnectionInfo connectionInfo)
    {
        DbConnection connection = connectionInfo.ProviderName switch
        {
            NpgsqlProviderName => new NpgsqlConnection(connectionInfo.ConnectionString),
            "System.Data.Odbc" => new OdbcConnection(connectionInfo.ConnectionString),
            "System.Data.OleDb" when connectionInfo.IsFile => new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + connectionInfo.ConnectionString),
            "System.Data.OleDb" => new OleDbConnection(connectionInfo.ConnectionString),
            _ => throw new NotSupportedException($"No ADO.NET provider '{connectionInfo.ProviderName}' is available for '{connectionInfo.ConnectionString}'."),
        };
        await connection.OpenAsync().ConfigureAwait(false);
        return connection;
    }

    /// <summary>
    /// The OLE DB/ODBC keys EA writes for a PostgreSQL repository in Npgsql's terms: the data source (the DSN, named like the
    /// database) is the database, server/user id/pwd are host/username/password; keys Npgsql does not know (Provider, LazyLoad, …) go.
    /// </summary>
    private static string ToNpgsqlConnectionString(string connect)
    {
        var source = new DbConnectionStringBuilder { ConnectionString = connect };
        var target = new NpgsqlConnectionStringBuilder();
        foreach (string key in source.Keys)
        {
            var name = key.ToLowerInvariant() switch
            {
                "data source" or "dsn" => "Database",
                "server" => "Host",
                "user id" or "uid" => "Username",
                "pwd" => "Password",
                _ => key,
            };
            try
            {
                target[name] = source[key];
            }
            catch (ArgumentException)
            {
                // Not an Npgsql keyword.
            }
        }

        return target.ConnectionString;
    }

    private static bool TryReadShortcut(string path, out string target)
    {
        target = null;
        try
        {
            if (!File.Exists(path))
            {
                return false;
            }

            using var reader = new StreamReader(path);
            var buffer = new char[ShortcutPrefix.Length];
            if (reader.ReadBlock(buffer, 0, buffer.Length) != buffer.Length || new string(buffer) != ShortcutPrefix)
            {
                return false;
            }

            target = reader.ReadToEnd().Trim();
            return target.Length > 0;
        }
        catch (IOException)
        {
            return false;
        }
    }
}
