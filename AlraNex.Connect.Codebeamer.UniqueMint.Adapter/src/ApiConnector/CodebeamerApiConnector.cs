/*
 * Serves as the base for connectors that read Codebeamer tracker items keyed by integer IDs.
 * LoadAndPrepareDataAsync sets the progress total, then awaits the two abstract steps in order:
 * subclasses first read the items of the root project with the configured baseline and stream, and
 * then fill in parent links starting from RootItem. GetIdFromKey gives subclasses a numeric ID
 * from a path-like key. The settings passed to the constructor are kept for these calls.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Extension;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.RestApi.ApiCall;
using Nito.AsyncEx;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public abstract class CodebeamerApiConnector : ApiConnector<int, ChoiceOptionReference>
{
    /// <summary>
    /// Returned by GetIdFromKey when the last segment of a key is not an integer.
    /// </summary>
    protected const int INVALID_CB_ID = -1;
    protected const int EA_GUID_NOT_DISTINCT = -2;
    protected const string WORKITEM_STATUS_OBSOLETE = "Obsolete";
    protected const string WORKITEM_STATUS_NEW = "New";
    protected const int FIELD_ID_OF_NAME = 3;
    private const uint LOAD_AND_PREPARE_STEPS = 6;
    /// <summary>
    /// Compares case-insensitively, so URIs that differ only in letter case count as one entry.
    /// </summary>
    protected readonly HashSet<string> _deletedItemUris = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
    protected TrackerItemFieldsForWrite _trackerItemFieldsForWrite;
    protected IItemType<int> _trackerItemType;
    /// <summary>
    /// Lets async subclass code serialize initialization without blocking a thread.
    /// </summary>
    protected readonly AsyncLock _initLock = new AsyncLock();
    
    protected CodebeamerApiSetting _cbSettings;
    
    public CodebeamerApiConnector(CodebeamerApiSetting serverAuthentication, IAuthenticationProvider authProvider, IApiConnector<int> _rootApiConnector,
        IApiCallLimiter callLimiter, IExtendedProgressBarScope? progressBarScope, IMessageWriter messageWriter)
        : base(serverAuthentication, authProvider, _rootApiConnector, callLimiter, progressBarScope, messageWriter)
    {
        // Kept as the Codebeamer-specific type so BaselineId and StreamId can be read without
        // casts.
        _cbSettings = serverAuthentication;
    }

    protected override async Task<IConnectorProgress> LoadAndPrepareDataAsync(string? rootEAGuid, uint readerSteps, CancellationToken token = default)
    {
        var progress = _connectorProgress;
        // The total is the fixed load steps plus the reader's own steps, so readerSteps = 4 gives
        // 6 + 4 = 10.
        await progress.SetTotalCountAsync((int)(LOAD_AND_PREPARE_STEPS + readerSteps));
        try
        {
            // The read is awaited in full before parent population starts on RootItem.
            await ReadItemsByProjectIdAsync(RootId, _cbSettings.BaselineId, _cbSettings.StreamId, rootEAGuid, progress, token).ConfigureAwait(false);
            await PopulateParentsAsync(RootItem);
            return progress;
        }
        finally
        {
            // Logs the exit whether loading succeeded or threw; any exception still propagates to
            // the caller.
            _logger.Info($"{nameof(LoadAndPrepareDataAsync)}() - exit.");
        }
    }

    public IItemType<int> TrackerItemType => _trackerItemType;
    
    protected int GetIdFromKey(string key)
    {
        // For "items/1234" the last '/' is at index 5, so the span "1234" parses to 1234. A key
        // with no '/' is parsed whole, and "items/abc" or a trailing '/' yields INVALID_CB_ID.
        var startIndex = key.LastIndexOf('/');
        var id = startIndex != -1 ? key.AsSpan(startIndex + 1) : key;
        
        if (int.TryParse(id, out var cbId))
        {
            return cbId;
        }
        return INVALID_CB_ID;
    }

    protected abstract Task PopulateParentsAsync(IItem<int> rootItem);

    protected abstract Task ReadItemsByProjectIdAsync(int projectId, int? baselineId, int? streamId, string? rootEaGuid, 
        IConnectorProgress progress, CancellationToken token = default);
}
