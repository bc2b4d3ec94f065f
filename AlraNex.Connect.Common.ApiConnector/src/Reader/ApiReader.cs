using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.DataModels.UniqueMint.MetaData;
using UniqueMint = MelteBex.UniqueMint;
using NLog;
using Nito.AsyncEx;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;
using MelteBex.UniqueMint.Adapters;

namespace AlraNex.Connect.Common.ApiConnector.Reader;

/// <summary>
/// Provides a base implementation for reading and mapping external API model items
/// to UniqueMint intermediate objects and connectors.
/// </summary>
/// <typeparam name="T">The type of external API identifier (must be non-nullable).</typeparam>
public abstract class ApiReader<T> : ReaderBase, IApiReader<T>
{
    /// <summary>
    /// A flag, to avoid multiple initialization calls
    /// Using false for now, because setting to 'true' will cause the reader to read the external items only once
    /// but we currently need to access them multiple times (to compare differences across different same external repositories)
    /// (and this will change once we fundamentally change how the process works: Making the reader stateless
    /// </summary>
    protected bool _isInitialized;

    /// <summary>
    /// Represents the identifier of the external API item that connects to EA root element.
    /// You should be able to read all Api Items. Write the identifier of the root item to this property.
    /// </summary>
    protected Identifier _rootItemIdentifier;

    /// <summary>
    /// Represents the External ItemApi that corresponds to <see cref="_rootItemIdentifier"/>.
    /// You should be able to read all Api Items. Write this property to the item that corresponds to <see cref="_rootItemIdentifier"/>.
    /// </summary>
    protected IItem<T> _rootItem;

    /// <summary>
    /// An ApiConnector for capturing all items from an external Api
    /// </summary>
    protected readonly IApiConnector<T> _apiConnector;

    /// <summary>
    /// Maps the ApiId to created EA GUIDs.One ItemApi can have exactly one EA guid.
    /// </summary>
    protected ImmutableDictionary<T, string> _externalToEaIds;

    /// <summary>
    /// A map that maps from a create guid to an existing apiId.
    /// We use this map, when creating a Guid for a new Element, but when deploying, the object already exists in EA: We can find it here.
    /// </summary>
    protected ImmutableDictionary<string, T> _eaGuidToExternalIds;

    /// <summary>
    /// The identifier of the MyUML root item (aka "UML") in EA.
    /// </summary>
    protected readonly string _rootEaGuid;

    /// <summary>
    /// List of found and cached references (which typically are mapped from connectors/edges in the external model).
    /// So they must not be added right away, but in the end as a last step, as they need all items to be already read
    /// </summary>
    protected readonly List<Reference> _references;

    /// <summary>
    /// Stored at construction; none of the members shown here read it.
    /// </summary>
    protected CancellationToken _cancellationToken;

    /// <summary>
    /// Lock object used to protect intitialization
    /// </summary>
    protected readonly AsyncLock _initLock = new();

    /// <summary>
    /// Lock object used to protect mapping functions
    /// </summary>
    protected readonly AsyncLock _mapIdLock = new();

    /// <summary>
    /// Logger instance for the <see cref="ApiReader{T}"/> class.
    /// </summary>
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Initializes a new instance of the <see cref="ApiReader{T}"/> class.
    /// </summary>
    /// <param name="apiConnector">API connector for reading external models.</param>
    /// <param name="rootEaGuid">The EA GUID of the root UML item.</param>
    /// <param name="cancellationToken">Cancellation tokonen to abort execution.</param>
    public ApiReader(IApiConnector<T> apiConnector, string rootEaGuid, CancellationToken cancellationToken)
    {
        _apiConnector = apiConnector;
        _externalToEaIds = ImmutableDictionary<T, string>.Empty;
        _eaGuidToExternalIds = ImmutableDictionary<string, T>.Empty;
        _references = [];
        _rootEaGuid = rootEaGuid;
        // Every reader obtains its model store from the factory when it is built.
        ModelStore = UniqueMint.ModelStoreFactory.GetModelStore();
        _cancellationToken = cancellationToken;
    }

    /// <summary>
    /// Generates the name of the Intermediate Object based on the the apiId
    /// </summary>
    public string CreateGuid(T id)
    {
        // The GUID depends only on the invariant string form of id, so equal ids always give the
        // same GUID.
        return GuidGenerator.GetGuid(id.ToInvariantString());
    }

    /// <summary>
    /// Builds map of keys to EA GUIDs and creates GUID listing.
    /// </summary>
    /// <param name="externalId">The external API item identifier.</param>
    /// <param name="eaGuid">The EA element GUID to map to.</param>
    public void MapExternalIdToEaGuid(T externalId, string eaGuid)
    {
        // Both map methods take the same lock because each updates two immutable maps one after
        // the other and must not interleave.
        using var mapLocker = _mapIdLock.Lock();
        MapEaToExternalId(externalId, eaGuid);
    }

    /// <summary>
    /// Builds map of keys to EA GUIDs and creates GUID listing.
    /// </summary>
    /// <param name="externalId">The external API item identifier.</param>
    /// <param name="eaGuid">The EA element GUID to map to.</param>
    public async Task MapExternalIdToEaGuidAsync(T externalId, string eaGuid)
    {
        using var mapLocker = await _mapIdLock.LockAsync().ConfigureAwait(false);
        MapEaToExternalId(externalId, eaGuid);
    }

    /// <summary>
    /// Builds map of keys to EA GUIDs and creates GUID listing.
    /// </summary>
    /// <param name="externalId">The external API item identifier.</param>
    /// <param name="eaGuid">The EA element GUID to map to.</param>
    protected virtual void MapEaToExternalId(T externalId, string eaGuid)
    {
        // Null ids and null or empty GUIDs are ignored without a message, so neither map ever
        // holds them.
        if (string.IsNullOrEmpty(eaGuid) || externalId == null)
        {
            return;
        }

        // Enforces one-to-one in this direction: mapping the same pair again does nothing, and a
        // different GUID for a known id throws.
        if (_externalToEaIds.TryGetValue(externalId, out var existingGuid))
        {
            if (eaGuid != existingGuid)
            {
                throw new UniqueMint.Exceptions.MalformedModelException($"For externalId '{externalId}' are existing two guids {existingGuid}, {eaGuid}");
            }
        }
        else
        {
            // The forward entry is already stored if the reverse check below throws, which leaves
            // the two maps out of step.
            _externalToEaIds = _externalToEaIds.Add(externalId, eaGuid);
        }

        if (_eaGuidToExternalIds.TryGetValue(eaGuid, out var existingId))
        {
            // Uses Equals on T for the reverse check, while the forward lookup uses the
            // dictionary's default comparer.
            if (!externalId.Equals(existingId))
            {
                throw new UniqueMint.Exceptions.MalformedModelException($"For guid {eaGuid} are existing two externalIds '{existingId}', '{externalId}'");
            }
        }
        else
        {
            _eaGuidToExternalIds = _eaGuidToExternalIds.Add(eaGuid, externalId);
        }
    }

    /// <inheritdoc />
    public T GetExternalId(string internalId)
    {
        // No lock here; readers see the last published immutable map, and a missing key returns
        // default(T).
        _eaGuidToExternalIds.TryGetValue(internalId, out var externalId);

        return externalId;
    }

    /// <inheritdoc />
    public bool TryGetExternalId(string internalId, out T externalId)
    {
        return _eaGuidToExternalIds.TryGetValue(internalId, out externalId);
    }

    /// <inheritdoc />
    public string GetInternalEaGuid(T externalId)
    {
        _externalToEaIds.TryGetValue(externalId, out var internalGuid);

        return internalGuid;
    }

    /// <inheritdoc />
    public bool TryGetEaGuid(T externalId, out string internalId)
    {
        return _externalToEaIds.TryGetValue(externalId, out internalId);
    }

    /// <inheritdoc />
    public IReadOnlyDictionary<string, T> GetInternalToExternalIdMappings()
    {
        // Returns the immutable map current at call time; later mappings replace the field and do
        // not change what a caller already holds.
        return _eaGuidToExternalIds;
    }

    /// <inheritdoc />
    public IReadOnlyDictionary<T, string> GetExternaltoInternalIdMappings()
    {
        return _externalToEaIds;
    }

    /// <summary>
    /// Gets the intermediate object corresponding to an external API identifier.
    /// </summary>
    /// <param name="externalId">The external API identifier.</param>
    /// <returns>The intermediate object in UniqueMint representation.</returns>
    public IIntermediateObject GetObjectByExternalId(T externalId)
    {
        // An unmapped id gives a null GUID, which is then passed to GetObject.
        return GetObject(GetInternalEaGuid(externalId));
    }

    /// <inheritdoc />
    public IApiConnector<T> GetApiConnector()
    {
        return _apiConnector;
    }

    /// <inheritdoc />
    public IReaderData<T> GetReaderData()
    {
        return new ReaderData<T>(this, _rootEaGuid);
    }

    #region Helper Methods

    /// <summary>
    /// Finds the configured "obsolete items" container item by name from the repository's children.
    /// </summary>
    /// <returns>The matching item instance or <c>null</c> if not found.</returns>
    protected IItem<T> FindObsoleteItemsItem()
    {
        // An empty name turns off obsolete handling before the repository is searched at all.
        if (string.IsNullOrEmpty(_apiConnector.Settings.ObsoleteItemsName))
        {
            _logger.Info("ObsoleteItemsName is not set");
            return null;
        }

        // Search for obsolete items at the root.
        List<IItem<T>> obsoleteItemsContainers = _apiConnector.RootItem?.Children.Where(FilterForObsolete).ToList();

        if (obsoleteItemsContainers == null || !obsoleteItemsContainers.Any())
        {
            _logger.Warn("Obsolete Items: item with name '" + _apiConnector.Settings.ObsoleteItemsName + "' not found.");
            return null;
        }

        if (obsoleteItemsContainers.Count > 1)
        {
            _logger.Warn("Obsolete Items: more than one child with name '" + _apiConnector.Settings.ObsoleteItemsName + "' found!");
        }
        // With duplicates, the first child in enumeration order wins.
        return obsoleteItemsContainers.First();
    }

    /// <summary>
    /// Filters for the "obsolete items" container by name.
    /// </summary>
    /// <param name="item">Candidate item.</param>
    /// <returns><c>true</c> if the item matches the configured obsolete container name; otherwise <c>false</c>.</returns>
    private bool FilterForObsolete(IItem<T> item)
    {
        // Case-insensitive match; throws if a child has a null Name.
        return item.Name.Equals(_apiConnector.Settings.ObsoleteItemsName, StringComparison.OrdinalIgnoreCase);
    }
    #endregion

    /// <summary>
    /// Represents a reference which is used to connect items from an external API
    /// </summary>
    [DebuggerDisplay("{SourceId};{SourceGuid};{TargetId};{TargetGuid};{Name}")]
    protected class Reference
    {
        /// <summary>
        /// Gets or sets the ID of the source API item for this reference.
        /// </summary>
        public T SourceId { get; set; }

        /// <summary>
        /// Gets or sets the EA GUID of the source item for this reference.
        /// </summary>
        public string SourceGuid { get; set; }

        /// <summary>
        /// Gets or sets the ID of the target API item for this reference.
        /// </summary>
        public T TargetId { get; set; }

        /// <summary>
        /// Gets or sets the EA GUID of the target item for this reference.
        /// </summary>
        public string TargetGuid { get; set; }

        /// <summary>
        /// Gets or sets the name of the reference.
        /// </summary>
        public string Name { get; set; }
    }
}
