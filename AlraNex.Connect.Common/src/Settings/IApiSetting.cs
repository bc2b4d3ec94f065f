namespace AlraNex.Connect.Common.Settings;

/// <summary>
/// The settings of a connection to an external server: its project, the model it is synchronised with, obsolete items, diagram
/// images, sorting, concurrency and rate limits, and the marker flags.
/// </summary>
public interface IApiSetting : IRateLimitSettings, IFlagSetting
{
    string ExternalId { get; set; }

    string EaConnectionString { get; set; }

    bool ExportFullEaDbConnectionString { get; set; }

    string ObsoleteItemsName { get; set; }

    bool IsObsoleteItemsEnabled { get; }

    string PathToDiagramImages { get; }

    string DiagramFileExtension { get; set; }

    int MaxConcurrentTasks { get; set; }

    ISortOptionConfiguration SortOptions { get; set; }

    SortOrderNonEAItems SortOrderOfNonEaItems { get; set; }

    bool IgnoreCreatingPlaceholders { get; set; }

    /// <summary>A copy of the settings as <typeparamref name="T"/>, made by serialising them.</summary>
    T Clone<T>() where T : class, new();
}
