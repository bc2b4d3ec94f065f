/*
 * An abstract base for connectors to an external API, generic over the external id type T and a
 * lookup value type. It keeps in-memory caches of users, item types, items, relations and lookups
 * in immutable collections. Derived classes fill these caches through the abstract load and write
 * operations. One instance acts as the root connector: it holds the registry of connectors by root
 * id and receives every sync result, and the other instances forward those calls to it. The base
 * class also writes and reads debug JSON dumps under the temp folder, formats sync results for the
 * message writer, and tears down the registry on dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Description;
using AlraNex.Connect.Common.ApiConnector.Diagrams;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector.Sorting;
using AlraNex.Connect.Common.ApiConnector.Writer;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.RestApi.ApiCall;
using AlraNex.Connect.Common.Settings;
using MelteBex.UniqueMint.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Nito.AsyncEx;
using NLog;

namespace AlraNex.Connect.Common.ApiConnector
{
    /// <summary>
    /// Derived connectors supply the transport-specific operations declared abstract at the end of
    /// the class; this base class owns the caches, the root registry and result reporting. T must
    /// be IEquatable because root ids are compared with Equals.
    /// </summary>
    public abstract class ApiConnector<T, TLookupValue> : IApiConnector<T>
        where T : IEquatable<T>
    {
        public const string OBSOLETE_PREFIX = "[OBSOLETE]";
        /// <summary>
        /// Shared message texts that derived connectors can use when reporting authentication or
        /// URL problems.
        /// </summary>
        protected static string EXPIRED_TOKEN = "Token expired";
        protected static string INVALID_TOKEN = "Token invalid";
        protected static string WRONG_USERNAME_OR_PASSWORD = "Wrong username or password";
        protected static string WRONG_URL = "Wrong url";

        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A separately named logger, so the NLog configuration can send extended API traffic to
        /// its own target, apart from the class logger.
        /// </summary>
        protected static readonly Logger _extendedApilogger = LogManager.GetLogger("ExtendedApiLogger");

        protected IAuthenticationProvider _authenticationProvider;
        /// <summary>
        /// Serializes LoadAllDataAsync on this instance, so a second load waits until the first has
        /// finished.
        /// </summary>
        private readonly AsyncLock _asyncLock;
        protected readonly string _baseUri;

        private bool _isDisposed = false;
        protected bool _isInitialized = false;
        /// <summary>
        /// Gate for SerializeToJsonFileAsync. It is false by default and protected, so only a
        /// derived class can turn the dumps on.
        /// </summary>
        protected bool _serializeLoadedData = false;
        /// <summary>
        /// Guards the check-then-add in TryAddApiConnector on the root instance.
        /// </summary>
        protected readonly AsyncLock _rootApiConnectorLock = new AsyncLock();
        protected readonly ConnectorProgress _connectorProgress;
        /// <summary>
        /// Serializes the write-then-zip sequence in SerializeToJsonFileAsync, so two dumps to the
        /// same name cannot interleave file writes and deletes.
        /// </summary>
        private readonly AsyncLock _jsonFileAccessLock = new AsyncLock();
        /// <summary>
        /// Starts as settings.ExternalId converted to T and is replaced when SetRootItem is called.
        /// </summary>
        private T _rootId;
        private IItem<T> _rootItem;
        /// <summary>
        /// The caches are immutable, so they are updated by assigning a new instance, and a reader
        /// holding an older reference keeps a consistent snapshot.
        /// </summary>
        protected IImmutableDictionary<T, IUser<T>> _usersById;
        protected IImmutableDictionary<T, IItemType<T>> _itemTypesById;
        protected IImmutableDictionary<string, IItemType<T>> _itemTypesByName;
        protected IImmutableSet<IItemRelation<T>> _relations;
        protected IImmutableDictionary<T, IRelationType<T>> _relationTypesById;
        protected IImmutableDictionary<T, ILookupType<T, TLookupValue>>? _lookupTypesById;
        protected IImmutableDictionary<T, IDictionary<T, ILookupValue<T, TLookupValue>>>? _lookupTypeOptionsByTypeId;
        protected IImmutableDictionary<T, IItem<T>> _itemsById;
        protected IImmutableDictionary<string, IItem<T>> _itemsByKey;
        protected IApiSetting _settings;
        protected ISortAndHierarchyServiceBase<T> _sortAndHierarchyService;
        /// <summary>
        /// Assigned only when this instance is the root; non-root instances forward every registry
        /// call to _rootApiConnector.
        /// </summary>
        private IImmutableDictionary<T, IApiConnector<T>> _apiConnectorsByRootId;
        /// <summary>
        /// Holds only parsers that have an attachment, and the first parser added for an id is kept
        /// (TryAdd).
        /// </summary>
        private readonly IDictionary<T, IDescriptionParser> _descriptionParserByExternalId = new Dictionary<T, IDescriptionParser>();
        protected bool _isRootApiConnector = false;
        protected IApiConnector<T> _rootApiConnector;
        private EALinkGenerator _eaLinkGenerator;
        private readonly JsonSerializerSettings _settingsCamelCase;
        private readonly JsonSerializerSettings _settingsDefault;
        /// <summary>
        /// Ids collected for a later EA link update; the property below exposes this live list, so
        /// callers also see later additions.
        /// </summary>
        private List<T> _itemsWhichNeedEalinkUpdate = new List<T>();

        private readonly IMessageWriter _messageWriter;
        private ExternalSyncResult _syncResult;
        protected readonly IApiCallLimiter _callLimiter;

        protected DiagramImageService _diagramImageService;

        public ApiConnector(
            IApiSetting settings,
            IAuthenticationProvider authenticationProvider,
            IApiConnector<T>? rootApiConnector,
            IApiCallLimiter callLimiter,
            IExtendedProgressBarScope? progressBarScope,
            IMessageWriter messageWriter)
        {
            // Checked first because ExternalId is converted to the root id further down, and an
            // empty value could not become a T.
            ArgumentException.ThrowIfNullOrEmpty(settings.ExternalId, nameof(settings.ExternalId));

            _authenticationProvider = authenticationProvider;
            _settings = settings;
            _callLimiter = callLimiter;

            _logger.Info("* Authentication Provider *");
            _logger.Info($"ApiUrl: {_authenticationProvider.ApiUrl}");
            _logger.Info($"{nameof(_authenticationProvider.AuthenticationType)}: {_authenticationProvider.AuthenticationType}");
            _logger.Info($"{nameof(_authenticationProvider.HttpRequestTimeout)}: {_authenticationProvider.HttpRequestTimeout}");
            _logger.Info($"{nameof(_authenticationProvider.DisableSslValidation)}: {_authenticationProvider.DisableSslValidation}");

            _asyncLock = new AsyncLock();
            _connectorProgress = new ConnectorProgress(progressBarScope);
            _messageWriter = messageWriter;

            // The handler is attached on every instance, but the event is raised only from
            // AddSyncResult on the root, so only the root's handler produces output.
            OnSyncResultAdded += OnSyncItemResultAdded!;

            // Every cache starts empty rather than null, so lookups made before a load return
            // false or nothing instead of throwing.
            _usersById = ImmutableDictionary<T, IUser<T>>.Empty;
            _itemTypesById = ImmutableDictionary<T, IItemType<T>>.Empty;
            _itemTypesByName = ImmutableDictionary<string, IItemType<T>>.Empty;
            _itemsById = ImmutableDictionary<T, IItem<T>>.Empty;
            _itemsByKey = ImmutableDictionary<string, IItem<T>>.Empty;
            _relationTypesById = ImmutableDictionary<T, IRelationType<T>>.Empty;
            _relations = ImmutableHashSet<IItemRelation<T>>.Empty;
            _lookupTypesById = ImmutableDictionary<T, ILookupType<T, TLookupValue>>.Empty;
            _lookupTypeOptionsByTypeId = ImmutableDictionary<T, IDictionary<T, ILookupValue<T, TLookupValue>>>.Empty;

            // Convert.ChangeType converts the configured string to T, e.g. "42" with T = int gives
            // 42. It throws when the text cannot be converted to T.
            _rootId = (T)Convert.ChangeType(_settings.ExternalId, typeof(T));

            _baseUri = authenticationProvider.ApiUrl;

            // Camel-case settings are used only when writing dumps, and the plain settings are
            // used when reading them back in DeserializeAsync.
            _settingsCamelCase = new JsonSerializerSettings
            {
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Formatting = Formatting.None
            };

            _settingsDefault = new JsonSerializerSettings();

            // With no root passed in, this instance becomes the root and registers itself under
            // its own root id.
            _rootApiConnector = rootApiConnector ?? this;

            if (rootApiConnector == null)
            {
                _isRootApiConnector = true;
                _apiConnectorsByRootId = ImmutableDictionary<T, IApiConnector<T>>.Empty;
                _apiConnectorsByRootId = _apiConnectorsByRootId.Add(_rootId, this);
            }

            _diagramImageService = new DiagramImageService(_settings);
            _eaLinkGenerator = new EALinkGenerator(_settings.EaConnectionString, _settings.ExportFullEaDbConnectionString);

            _extendedApilogger.Info("Start extended api logging...");
        }

        public IAuthenticationProvider AuthenticationProvider
        {
            get => _authenticationProvider;
        }

        public string BaseUri
        {
            get => _baseUri;
        }

        public IEnumerable<IItem<T>> AllItems
        {
            get => _itemsById.Values;
        }

        public IApiSetting Settings
        {
            get => _settings;
        }

        public T RootId
        {
            get => _rootId;
        }

        public IApiCallLimiter CallLimiter
        {
            get => _callLimiter;
        }

        public EALinkGenerator EALinkGenerator
        {
            get => _eaLinkGenerator;
        }

        public ExternalSyncResult SynchronisationResult
        {
            get => _syncResult;
        }

        public IEnumerable<T> ItemsWhichNeedEalinkUpdate
        {
            get => _itemsWhichNeedEalinkUpdate;
        }

        /// <summary>
        /// Plain list append with no duplicate check or locking.
        /// </summary>
        public void AddItemWhichNeedsEalinkUpdate(T externalId)
        {
            _itemsWhichNeedEalinkUpdate.Add(externalId);
        }

        public bool TryGetItemTypeById(T id, out IItemType<T> itemType)
        {
            return _itemTypesById.TryGetValue(id, out itemType);
        }

        public bool TryGetItemTypeByName(string name, out IItemType<T> itemType)
        {
            return _itemTypesByName.TryGetValue(name, out itemType);
        }

        /// <summary>
        /// On the root the lookup uses the registry directly; on any other instance it is handed to
        /// the root, so every connector sees the same registry.
        /// </summary>
        public bool TryGetApiConnector(T rootId, out IApiConnector<T> apiConnector)
        {
            if (_isRootApiConnector)
            {
                return _apiConnectorsByRootId.TryGetValue(rootId, out apiConnector);
            }

            return _rootApiConnector.TryGetApiConnector(rootId, out apiConnector);
        }

        /// <summary>
        /// The contains check and the add run under one lock, so two concurrent registrations for
        /// the same root id cannot both succeed. ImmutableDictionary.Add would throw on a duplicate
        /// key, and here a duplicate returns false instead.
        /// </summary>
        public bool TryAddApiConnector(T rootId, IApiConnector<T> apiConnector)
        {
            if (_isRootApiConnector)
            {
                using (_rootApiConnectorLock.Lock())
                {
                    if (_apiConnectorsByRootId.ContainsKey(rootId))
                        return false;

                    _apiConnectorsByRootId = _apiConnectorsByRootId.Add(rootId, apiConnector);
                    return true;
                }
            }

            return _rootApiConnector.TryAddApiConnector(rootId, apiConnector);
        }

        /// <summary>
        /// Non-root instances report the root's registry, so every connector lists the same set.
        /// </summary>
        public IEnumerable<IApiConnector<T>> ApiConnectors =>
            _isRootApiConnector ? _apiConnectorsByRootId.Values : _rootApiConnector.ApiConnectors;

        /// <summary>
        /// Results are funnelled to the root, so all flags in _syncResult and all output come from
        /// one handler.
        /// </summary>
        public void AddSyncResult(ISyncItemResult<T> syncItemResult)
        {
            if (_isRootApiConnector)
                OnSyncResultAdded?.Invoke(this, syncItemResult);
            else
                _rootApiConnector.AddSyncResult(syncItemResult);
        }

        public event EventHandler<ISyncItemResult<T>> OnSyncResultAdded;

        /// <summary>
        ///     Loads all data by synchronously calling the async methods
        /// </summary>
        /// <param name="rootEaGuid"></param>
        /// <param name="readerSteps"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public IConnectorProgress LoadAllData(string rootEaGuid, uint readerSteps = 0,
            CancellationToken cancellationToken = default)
        {
            // AsyncContext.Run blocks the caller while running the async load on a single-threaded
            // context, so the awaits inside do not need a free thread pool thread to resume on.
            return AsyncContext.Run(() => LoadAllDataAsync(rootEaGuid, readerSteps, cancellationToken));
        }

        /// <summary>
        ///     Load all data (users, types, items)
        /// </summary>
        /// <returns></returns>
        public async Task<IConnectorProgress> LoadAllDataAsync(string rootEaGuid, uint readerSteps = 0,
            CancellationToken cancellationToken = default)
        {
            // The lock is held for the whole load. Cancelling while waiting for it throws
            // OperationCanceledException before any loading starts.
            using (await _asyncLock.LockAsync(cancellationToken))
            {
                // Sets both the cancel and the pause command state to true before handing over to
                // the derived loader.
                _connectorProgress.SetCancelAndPauseCommandState(true, true);
                var result = await LoadAndPrepareDataAsync(rootEaGuid, readerSteps, cancellationToken).ConfigureAwait(false);

                return result;
            }
        }

        /// <summary>
        /// Changing the root item also changes RootId, and GetDebuggingData and Dispose compare
        /// items and connectors against RootId; the registry key set in the constructor is not
        /// changed.
        /// </summary>
        public void SetRootItem(IItem<T> rootItem)
        {
            _rootItem = rootItem;
            _rootId = rootItem.Id;
        }

        public IItem<T> RootItem
        {
            get => _rootItem;
        }

        public Progress<IConnectorProgress> LoadProgress
        {
            get => _connectorProgress.ProgressCallback;
        }

        /// <summary>
        ///     Get the children of the loaded item with the given id
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IItem<T>> GetItemsByParentId(T id)
        {
            // Only looks in the cache. An unknown id gives an empty array, never null and never a
            // remote call.
            if (_itemsById.TryGetValue(id, out var item))
            {
                return item.Children;
            }

            return Array.Empty<IItem<T>>();
        }

        /// <summary>
        ///     Get loaded Item by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual bool TryGetItemById(T id, out IItem<T> item)
        {
            return _itemsById.TryGetValue(id, out item);
        }

        /// <summary>
        ///     Get Item by id synchronously
        /// </summary>
        /// <returns></returns>
        public virtual IItem<T> GetItemById(T id, CancellationToken cancellationToken)
        {
            return AsyncContext.Run(() => GetItemByIdAsync(id, cancellationToken));
        }

        /// <summary>
        ///     Get Item by id asynchronously
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public virtual async Task<IItem<T>> GetItemByIdAsync(T id, CancellationToken cancellationToken)
        {
            // Cache first; on a miss the derived LoadItemByIdAsync is called with its
            // throwException default of true, and its nullable result is passed through.
            if (_itemsById.TryGetValue(id, out var item))
                return item;

            return await LoadItemByIdAsync(id, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        ///     Get Item by key synchronously
        /// </summary>
        /// <param name="key"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public virtual IItem<T> GetItemByKey(string key, CancellationToken cancellationToken)
        {
            return AsyncContext.Run(() => GetItemByKeyAsync(key, cancellationToken));
        }

        /// <summary>
        /// Get Item by key asynchronously
        /// </summary>
        /// <param name="key"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public virtual async Task<IItem<T>> GetItemByKeyAsync(string key, CancellationToken cancellationToken)
        {
            // Same pattern as the id lookup: cached _itemsByKey first, then the derived
            // LoadItemByKeyAsync on a miss.
            if (_itemsByKey.TryGetValue(key, out var item))
                return item;

            return await LoadItemByKeyAsync(key, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        ///     Get Item by key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual bool TryGetItemByKey(string key, out IItem<T> item)
        {
            return _itemsByKey.TryGetValue(key, out item);
        }

        /// <summary>
        ///     Calculates the statistics of the prepared write tasks for sorting
        /// </summary>
        /// <param name="preparedTasks"></param>
        /// <param name="readerData"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public virtual Task CalculateStatisticsForSortingAsync(PreparedWriteTasks preparedTasks, IReaderData<T> readerData,
            CancellationToken token)
        {
            // No-op by default; derived connectors override it when they need statistics before
            // sorting.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes to &lt;temp&gt;/ApiConnector/&lt;name&gt;.json after cleaning the name, e.g.
        /// "items/v1.2" becomes "items_v1_2.json". ReadFromJsonFileAsync applies the same cleaning,
        /// so the names match when reading back.
        /// </summary>
        protected async Task SerializeToJsonFileAsync<TJson>(TJson data, string fileName, bool compress = false, bool useSystemText = false)
        {
            if (!_serializeLoadedData)
                return;

            var baseFileName = Path.GetFileNameWithoutExtension(CleanFileName(fileName));

            var folder = Path.Combine(Path.GetTempPath(), "ApiConnector");
            var fullFileName = Path.Combine(folder, $"{baseFileName}.json");

            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

            // Serialization happens before the lock is taken; only the file operations are
            // serialized.
            var content = useSystemText
                ? System.Text.Json.JsonSerializer.Serialize<TJson>(data)
                : JsonConvert.SerializeObject(data, _settingsCamelCase);

            using (await _jsonFileAccessLock.LockAsync())
            {
                File.WriteAllText(fullFileName, content);
                if (compress)
                {
                    var zipFileName = Path.ChangeExtension(fullFileName, ".zip");

                    // ZipFile.Open in Create mode throws when the file already exists, so an
                    // earlier archive is removed first.
                    if (File.Exists(zipFileName))
                    {
                        File.Delete(zipFileName);
                    }

                    using (var archive = ZipFile.Open(zipFileName, ZipArchiveMode.Create))
                    {
                        archive.CreateEntryFromFile(fullFileName, Path.GetFileName(fullFileName));
                    }

                    // With compression on, only the .zip stays on disk, holding one entry that
                    // carries the .json file name.
                    File.Delete(fullFileName);
                }
            }
        }

        /// <summary>
        /// A .zip is preferred over a .json of the same cleaned name. If neither exists,
        /// notFoundDefault is returned when it is not null, otherwise FileNotFoundException is
        /// thrown. Any exception, including that one, is logged and rethrown. For a value-type
        /// TJson the default is never null, so a missing file returns it instead of throwing.
        /// </summary>
        protected async Task<TJson?> ReadFromJsonFileAsync<TJson>(string folderName, string fileName, TJson? notFoundDefault = default, bool useSystemText = false)
        {
            try
            {
                var cleanFileName = CleanFileName(fileName);
                var zipFileName = Path.Combine(folderName, Path.ChangeExtension(cleanFileName, ".zip"));
                var jsonFileName = Path.Combine(folderName, Path.ChangeExtension(cleanFileName, ".json"));

                if (File.Exists(zipFileName))
                {
                    using (var archive = ZipFile.OpenRead(zipFileName))
                    {
                        // Reads only the first entry, which matches the single-entry archives that
                        // SerializeToJsonFileAsync creates.
                        var entry = archive.Entries[0];
                        using (var file = entry.Open())
                        {
                            return await DeserializeAsync<TJson?>(file, useSystemText);
                        }
                    }
                }

                if (File.Exists(jsonFileName))
                {
                    using (var file = File.OpenRead(jsonFileName))
                    {
                        return await DeserializeAsync<TJson?>(file, useSystemText);
                    }
                }

                if (notFoundDefault != null)
                    return notFoundDefault;

                throw new FileNotFoundException($"ReadFromJsonFileAsync: {fileName}");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Error reading json file '{fileName}'");
                throw;
            }
        }

        /// <summary>
        /// Replaces slashes, colons and dots with underscores, e.g. "a/b:c.d" becomes "a_b_c_d".
        /// Because dots are gone, any extension in the input becomes part of the base name.
        /// </summary>
        private string CleanFileName(string fileName)
        {
            return fileName
                .Replace("/", "_")
                .Replace(":", "_")
                .Replace(".", "_");
        }

        /// <summary>
        /// The System.Text.Json path reads the stream directly; the Newtonsoft path reads the whole
        /// stream as UTF-8 text and parses it with the default settings.
        /// </summary>
        private async Task<T2?> DeserializeAsync<T2>(Stream stream, bool useSystemText)
        {
            if (useSystemText)
            {
                return System.Text.Json.JsonSerializer.Deserialize<T2>(stream);
            }

            var jsonString = await new StreamReader(stream, System.Text.Encoding.UTF8).ReadToEndAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<T2?>(jsonString, _settingsDefault);
        }

        /// <summary>
        /// Default transaction object; derived connectors can override this to return their own.
        /// </summary>
        public virtual IApiConnectorTransaction BeginTransaction()
        {
            return new ApiConnectorTransaction();
        }

        /// <summary>
        /// Only OpenIdConnect tokens with a known expiry are checked. The token counts as expired
        /// once UtcNow reaches the expiry; any other case returns the successful result unchanged.
        /// </summary>
        protected ValidationResult ValidateAccessToken()
        {
            var result = ValidationResult.Successful();

            if (_authenticationProvider.AuthenticationType == AuthenticationType.OpenIdConnect)
            {
                if (_authenticationProvider.ConfigAccessToken.AccessTokenExpiresOnUtc != null)
                {
                    if (DateTime.UtcNow >= _authenticationProvider.ConfigAccessToken.AccessTokenExpiresOnUtc)
                    {
                        result.State = ValidationResult.ConnectionState.TokenExpired;
                        result.Message =
                            $"token expired: {_authenticationProvider.ConfigAccessToken.AccessTokenExpiresOnUtc}";
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The returned token is cancelled automatically once timeoutIn has passed.
        /// </summary>
        protected CancellationToken GetTimeoutToken(TimeSpan timeoutIn)
        {
            var source = new CancellationTokenSource();
            source.CancelAfter(timeoutIn);
            return source.Token;
        }

        /// <summary>
        /// Builds a fixed-width text table of the configuration and all cached items for
        /// diagnostics.
        /// </summary>
        public string GetDebuggingData()
        {
            var buffer = new StringBuilder();
            buffer.AppendLine("** Config");
            buffer.AppendLine();
            buffer.AppendFormat("Url:                {0}\n", _authenticationProvider.ApiUrl);
            buffer.AppendFormat("AuthenticationType: {0}\n", _authenticationProvider.AuthenticationType);
            buffer.AppendFormat("Username:           {0}\n", _authenticationProvider.ConfigUser.Username);
            buffer.AppendFormat("ObsoleteItemsName:  '{0}'\n", this.Settings.ObsoleteItemsName);
            buffer.AppendLine();

            buffer.AppendLine("** Items");
            buffer.AppendLine();

            // Each column is at least 5 wide and otherwise as wide as the longest value, e.g. ids
            // up to "1234567" give width 7. The cast to int? makes Max return null instead of
            // throwing when there are no items, and ?? 0 then leaves the minimum of 5.
            var maxLengthId = Math.Max(5,
                this.AllItems.Max(item => (int?)(item.Id != null ? item.Id.ToString()?.Length ?? 0 : 0)) ?? 0);
            var maxLengthName = Math.Max(5, this.AllItems.Max(item => (int?)(item.Name?.Length ?? 0)) ?? 0);
            var maxLengthKey = Math.Max(5, this.AllItems.Max(item => (int?)(item.Key?.Length ?? 0)) ?? 0);

            // The Parent column reuses the id width because it shows parent ids.
            var format =
                $"{{0,-20}} {{1,-{maxLengthId}}} {{2,-{maxLengthKey}}} {{3,-5}} {{4,-{maxLengthId}}} {{5, -{maxLengthName}}} {{6,-40}}";
            buffer.AppendFormat(format, "Type", "Id", "Key", "Level", "Parent", "Name", "EA-Id");
            buffer.AppendLine();

            // The root row is written first, so the loop below has to leave it out.
            if (RootItem != null)
            {
                buffer.AppendFormat(format,
                    RootItem.ItemType?.Key,
                    RootItem.Id,
                    RootItem.Key,
                    RootItem.Level,
                    RootItem.Parent?.Id?.ToString() ?? string.Empty,
                    RootItem.Name,
                    RootItem.Identifier);
                buffer.AppendLine();
            }

            // Skips the item whose id equals RootId so the root is not listed twice; items with a
            // null Id are kept because null?.Equals(...) is not true. The remaining rows are
            // ordered by level, then id.
            foreach (var item in this.AllItems.Where(item => item.Id?.Equals(RootId) != true)
                         .OrderBy(item => item.Level)
                         .ThenBy(item => item.Id))
            {
                buffer.AppendFormat(format,
                    item.ItemType?.Key,
                    item.Id,
                    item.Key,
                    item.Level,
                    item.Parent != null ? $"{item.Parent.Id}" : string.Empty,
                    item.Name,
                    item.Identifier);
                buffer.AppendLine();
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Gets all lookup fields
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IReadOnlyDictionary<T, HashSet<string>>> GetLookupFieldsWithValuesAsync(CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Parsers without an attachment are dropped, so a failed lookup later also covers the
        /// no-attachment case.
        /// </summary>
        public void AddDescriptionParsersByExternalId(T externalId, IDescriptionParser descriptionParser)
        {
            if (!descriptionParser.HasAttachment)
            {
                return;
            }

            _descriptionParserByExternalId.TryAdd(externalId, descriptionParser);
        }

        public bool TryGetDescriptionParsersByExternalId(T externalId, out IDescriptionParser descriptionParser)
        {
            return _descriptionParserByExternalId.TryGetValue(externalId, out descriptionParser);
        }

        /// <summary>
        /// Lets long-running derived loops stop here while the user has paused, until resumed or
        /// cancelled.
        /// </summary>
        protected async Task PauseExecutionAsync(CancellationToken cancellationToken)
        {
            if (_connectorProgress != null)
                await _connectorProgress.PauseAsync(cancellationToken);
        }

        /// <summary>
        /// Gets all items types where the index is the technical name (and not the display name of the item type) as it is used in code.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public abstract Task<IReadOnlyDictionary<string, IItemType<T>>> GetItemTypesAsync(CancellationToken cancellationToken);

        protected abstract Task<IApiConnector<T>> GetApiConnectorAsync(T rootId,
            CancellationToken cancellationToken);

        protected abstract Task<IItemType<T>> CreateItemTypeAsync(T rootId,
            T itemTypeId, CancellationToken cancellationToken);

        public abstract Task SyncReferencesAsync(IEnumerable<IWriteTask> tasks, IReaderData<T> readerData,
            CancellationToken cancellationToken);

        public abstract Task SyncWriteTasksAsync(PreparedWriteTasks preparedTasks, IReaderData<T> readerData,
            CancellationToken cancellationToken = default);

        public abstract Task SyncSortAndHierarchyAsync(CancellationToken cancellationToken = default);
        public abstract Task<ValidationResult> ValidateCredentialsAsync(CancellationToken token = default);
        /// <summary>
        /// Called by LoadAllDataAsync while _asyncLock is held; derived classes fill the caches
        /// here.
        /// </summary>
        protected abstract Task<IConnectorProgress> LoadAndPrepareDataAsync(string rootEaGuid, uint readerSteps = 0,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Called by GetItemByKeyAsync only on a cache miss; it may return null.
        /// </summary>
        protected abstract Task<IItem<T>?> LoadItemByKeyAsync(string key,
            CancellationToken cancellationToken);

        /// <summary>
        /// Called by GetItemByIdAsync only on a cache miss, with throwException left at true.
        /// </summary>
        protected abstract Task<IItem<T>?> LoadItemByIdAsync(T id, CancellationToken cancellationToken,
            bool throwException = true);

        public abstract Task<T?> FindItemExternalIdByGuidAsync(string referenceTargetGuid, CancellationToken cancellationToken,
            bool throwException = false);

        protected abstract Task<T?> ExecuteCreateTaskAsync(IWriteTask createTask, IReaderData<T> readerData,
            CancellationToken cancellationToken);

        protected abstract Task ExecuteUpdateTaskAsync(T id,
            MelteBex.UniqueMint.Adapters.IPropertyWriteTask updateTask, IReaderData<T> readerData,
            CancellationToken cancellationToken);

        protected abstract Task ExecuteDeleteTaskAsync(IWriteTask deleteTask, IReaderData<T> readerData,
            CancellationToken cancellationToken);

        protected abstract Task<bool> CreateEALinkAsync(T itemId, string eaGuid, CancellationToken cancellationToken);
        public abstract Task<IProject<T>[]> GetProjectsAsync(CancellationToken cancellationToken);
        public abstract Task<IProjectComponent<T>[]> GetProjectComponentsAsync(T projectId, CancellationToken cancellationToken);
        public abstract Task<Result<HashSet<string>>> GetAllLinkRolesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Runs on the root for every forwarded result. It first sets the summary flags in
        /// _syncResult, then writes a user-facing line to the message writer and a log line.
        /// </summary>
        private void OnSyncItemResultAdded(object sender, ISyncItemResult<T> syncResult)
        {
            // Without a message writer the method returns before anything else, so the summary
            // flags are not updated either.
            if (_messageWriter == null)
                return;

            // Error, Warning and NoPermissions all set the same WarningOrError flag; Success and
            // any other value set no flag.
            switch (syncResult.Result)
            {
                case SyncResult.IsLocked:
                    _syncResult.ItemIsLocked = true;
                    break;
                case SyncResult.Error:
                case SyncResult.Warning:
                case SyncResult.NoPermissions:
                    _syncResult.WarningOrError = true;
                    break;
                case SyncResult.FieldWritePermissions:
                    _syncResult.FieldWritePermissionsError = true;
                    break;
            }

            // Type patterns are tested in order and the first match wins, so a ReadGeneralResult
            // is handled by the first case even if it would also match a later one.
            switch (syncResult)
            {
                case ReadGeneralResult<T> generalResult:
                    _messageWriter.WriteOutput($"{generalResult.Operation}: {generalResult.OperationMessage} - {ToClearExplanation(syncResult)}");
                    _logger.Info($"{generalResult.Operation,-12}: {generalResult.OperationMessage} - {generalResult.Result}");
                    break;
                case ReadItemResult<T> readItemResult:
                    _messageWriter.WriteOutput($"{readItemResult.Operation}: {readItemResult.Uri} - {ToClearExplanation(syncResult)}");
                    _logger.Info($"{readItemResult.Operation,-12}: {readItemResult.Uri} - {readItemResult.Result}");
                    break;
                default:
                {
                    // Without an operation message the long explanation is shown; with one, a
                    // short status label comes before the message, e.g. "Update: Spec [Req, 17] -
                    // Error: timeout".
                    if (string.IsNullOrEmpty(syncResult.OperationMessage))
                    {
                        _messageWriter.WriteOutput($"{syncResult.Operation}: {syncResult.Name} [{GetItemDetails(syncResult)}] - {ToClearExplanation(syncResult)}");
                    }
                    else
                    {
                        _messageWriter.WriteOutput($"{syncResult.Operation}: {syncResult.Name} [{GetItemDetails(syncResult)}] - {ToShortExplanation(syncResult)}: {syncResult.OperationMessage}");
                    }

                    // The log line also carries the EaGuid and the raw result value, which the
                    // user-facing line leaves out.
                    _logger.Info($"{syncResult.Operation,-12}: {syncResult.Name} [{GetItemDetails(syncResult) + ", " + syncResult.EaGuid}] - {syncResult.OperationMessage} - {syncResult.Result}");
                    break;
                }
            }
        }

        /// <summary>
        /// Gives "type, id" when both are useful, e.g. type "Req" with id 17 gives "Req, 17". A
        /// default id, such as 0 for int, or an empty id string gives just "Req". An empty type
        /// gives just the id text.
        /// </summary>
        internal static string GetItemDetails(ISyncItemResult<T> syncResultItem)
        {
            var id = $"{syncResultItem.Id}";

            if (string.IsNullOrEmpty(syncResultItem.ItemType))
                return id;

            if (!string.IsNullOrEmpty(id) && !(syncResultItem.Id?.Equals(default(T)) == true))
                return $"{syncResultItem.ItemType}, {syncResultItem.Id}";

            return syncResultItem.ItemType;
        }

        /// <summary>
        /// Both permission results map to "Warning". Warning itself and any unlisted result fall
        /// through to the enum name.
        /// </summary>
        private static string ToShortExplanation(ISyncItemResult<T> syncResultItem)
        {
            switch (syncResultItem.Result)
            {
                case SyncResult.Success: return "Ok";
                case SyncResult.IsLocked: return "Locked";
                case SyncResult.Error: return "Error";
                case SyncResult.NoPermissions:
                case SyncResult.FieldWritePermissions: return "Warning";
                default: return syncResultItem.Result.ToString();
            }
        }

        /// <summary>
        /// FieldWritePermissions, Warning and any other unlisted result fall through to the enum
        /// name.
        /// </summary>
        private static string ToClearExplanation(ISyncItemResult<T> syncResultItem)
        {
            switch (syncResultItem.Result)
            {
                case SyncResult.Success: return "Ok";
                case SyncResult.IsLocked: return "Not changed because item is locked";
                case SyncResult.Error: return "Error happened";
                case SyncResult.NoPermissions: return "Insufficient Permissions";
                default: return syncResultItem.Result.ToString();
            }
        }

        /// <summary>
        /// Resets the root item, every cache, the connector registry (including the root's own
        /// entry) and the parsers. RootId, the settings and the EA-link id list are left as they
        /// are.
        /// </summary>
        public virtual void ClearModels()
        {
            _logger.Info("Reset() - clear models");
            _rootItem = null;
            _usersById = ImmutableDictionary<T, IUser<T>>.Empty;
            _itemTypesById = ImmutableDictionary<T, IItemType<T>>.Empty;
            _itemTypesByName = ImmutableDictionary<string, IItemType<T>>.Empty;
            _itemsById = ImmutableDictionary<T, IItem<T>>.Empty;
            _itemsByKey = ImmutableDictionary<string, IItem<T>>.Empty;
            _relationTypesById = ImmutableDictionary<T, IRelationType<T>>.Empty;
            _relations = ImmutableHashSet<IItemRelation<T>>.Empty;
            _lookupTypesById = ImmutableDictionary<T, ILookupType<T, TLookupValue>>.Empty;
            _lookupTypeOptionsByTypeId = ImmutableDictionary<T, IDictionary<T, ILookupValue<T, TLookupValue>>>.Empty;
            _apiConnectorsByRootId = ImmutableDictionary<T, IApiConnector<T>>.Empty;
            _descriptionParserByExternalId.Clear();
        }

        public bool IsDisposed => _isDisposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes repeated calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                try
                {
                    if (_isRootApiConnector)
                    {
                        // The root disposes every other registered connector and skips entries
                        // whose RootId equals its own, i.e. itself. ToArray takes a snapshot
                        // before ClearModels replaces the registry.
                        foreach (var rootConnector in _apiConnectorsByRootId.Values.Where(a => a.RootId.Equals(RootId) == false).ToArray())
                        {
                            rootConnector.Dispose();
                        }
                    }

                    _connectorProgress?.Dispose();
                    this.ClearModels();
                }
                catch (Exception exception)
                {
                    // Errors while tearing down are logged and swallowed, so the handler below is
                    // still detached and the object is still marked disposed.
                    _logger.Error(exception, "Error disposing Apiconnector");
                }

                OnSyncResultAdded -= OnSyncItemResultAdded!;
            }

            // Set even when called with disposing false, so later calls do nothing.
            _isDisposed = true;
        }
    }
}
