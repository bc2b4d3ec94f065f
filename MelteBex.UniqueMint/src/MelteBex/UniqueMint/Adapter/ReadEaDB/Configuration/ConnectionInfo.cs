namespace MelteBex.UniqueMint.Adapter.ReadEaDB.Configuration;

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
    /// <summary>The connection string of the ADO.NET provider (a file path for file models).</summary>
    public string ConnectionString { get; init; }

    public bool IsFile { get; init; }

    public bool IsShortcut { get; init; }

    public EaFileType EaFileType { get; init; }

    /// <summary>The ADO.NET provider invariant name the model is opened with.</summary>
    public string ProviderName { get; init; }
}
