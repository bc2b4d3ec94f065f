/*
 * Holds Codebeamer connection settings on top of the shared ApiSetting: an optional baseline and
 * stream ID, a flag for parallel item sync, and an obsolete-items ID whose value switches
 * obsolete-item handling on. The parameterless constructor places diagram images in a folder under
 * the user's application-data directory. WriteSettingsToLog appends these values and the rate
 * limits after the base settings.
 */
using AlraNex.Connect.Common.ApiConnector.Settings;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;

public class CodebeamerApiSetting : ApiSetting
{
    /// <summary>
    /// The -1 default leaves obsolete-item handling off until a positive ID is assigned.
    /// </summary>
    private int _obsoleteItemsId = -1;
    public CodebeamerApiSetting() : this(Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "MelteBex", "AlraNex.Connect.Codebeamer", "DiagramImages")){}
    public CodebeamerApiSetting(string diagramImagesPath, bool readEaSorting = false, bool is32bitEA = false) 
        : base(diagramImagesPath, readEaSorting, is32bitEA)
    {
    }

    public int ObsoleteItemsId
    {
        get => _obsoleteItemsId;
        set => _obsoleteItemsId = value;
    }

    /// <summary>
    /// Zero and negative IDs both count as disabled, so any value up to 0 turns the feature off.
    /// </summary>
    public override bool IsObsoleteItemsEnabled => ObsoleteItemsId > 0;
    public bool UseParallelOnSyncItems
    {
        get => _useParallelOnSyncItems;
        set => _useParallelOnSyncItems = value;
    }
    
    /// <summary>
    /// Parallel sync is on unless it is set to false.
    /// </summary>
    private bool _useParallelOnSyncItems = true;
    private int? _baselineId;
    public int? BaselineId
    {
        get => _baselineId;
        set => _baselineId = value;
    }

    private int? _streamId;
    
    public int? StreamId
    {
        get => _streamId;
        set => _streamId = value;
    }
    public override void WriteSettingsToLog()
    {
        base.WriteSettingsToLog();
        _logger.Info($"* Codebeamer Settings *");
        _logger.Info($"{nameof(BaselineId)}: {BaselineId}");
        _logger.Info($"{nameof(StreamId)}: {StreamId}");
        // The rate limits are logged here even though they are defined on the base settings.
        _logger.Info($"{nameof(RateLimitPerMinute)}: {RateLimitPerMinute}");
        _logger.Info($"{nameof(RateLimitPerSecond)}: {RateLimitPerSecond}");
    }
}
