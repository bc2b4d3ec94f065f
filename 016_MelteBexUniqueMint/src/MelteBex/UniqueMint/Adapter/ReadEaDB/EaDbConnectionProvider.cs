using System;
using System.IO;
using System.Linq;

namespace MelteBex.UniqueMint.Adapter.ReadEaDB;

/// <summary>The kind of model file.</summary>
public enum EaFileType
{
    None,
    Eap,
    Eapx,
    Qea,
    Qeax,
    Feap,
}

/// <summary>
/// What an EA connection string stands for: a model file, a shortcut file holding a DBMS connection string, or a DBMS repository.
/// </summary>
public sealed class ConnectionInfo
{
    public string ConnectionString { get; init; }

    public bool IsFile { get; init; }

    public bool IsShortcut { get; init; }

    public EaFileType EaFileType { get; init; }

    /// <summary>The ADO.NET provider invariant name the model is opened with.</summary>
    public string ProviderName { get; init; }
}

/// <summary>
/// Resolves EA connection strings. Only the classification is here; opening connections belongs to the database adapter.
/// </summary>
public static class EaDbConnectionProvider
{
    private const string ShortcutPrefix = "EAConnectString:";
    private const string DbmsSeparator = "--- ";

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
        if (text.IndexOf(DbmsSeparator, StringComparison.Ordinal) < 0 && text.IndexOf("Connect=", StringComparison.OrdinalIgnoreCase) < 0)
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

        var connect = text.Substring(text.IndexOf(DbmsSeparator, StringComparison.Ordinal) is var i and >= 0 ? i + DbmsSeparator.Length : 0);
        var provider = connect.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("Connect=Provider=", StringComparison.OrdinalIgnoreCase) || p.StartsWith("Provider=", StringComparison.OrdinalIgnoreCase));
        var isOdbc = provider?.IndexOf("MSDASQL", StringComparison.OrdinalIgnoreCase) >= 0;
        return new ConnectionInfo { ConnectionString = connect, IsFile = false, EaFileType = EaFileType.None, ProviderName = isOdbc ? "System.Data.Odbc" : "System.Data.OleDb" };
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
