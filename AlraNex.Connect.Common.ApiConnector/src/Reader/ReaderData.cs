using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Reader;

/// <summary>
/// Provides data and mapping utilities for an API reader, allowing access to mappings between
/// external identifiers and internal EA GUIDs, as well as common reader state such as the root EA GUID.
/// </summary>
public class ReaderData<T> : IReaderData<T>
{
    /// <summary>
    /// Holds no state of its own: every mapping read and write goes through to the live reader.
    /// </summary>
    private readonly ApiReader<T> _adapterReader;

    public ReaderData(ApiReader<T> adapterReader, string rootEaGuid)
    {
        _adapterReader = adapterReader;
        // A copy taken at creation and settable by the caller; changing it does not change the
        // reader's _rootEaGuid.
        RootEAGuid = rootEaGuid;
    }
    /// <summary>
    /// Mapping of external identifiers to internal EA GUIDs (external -> EA).
    /// </summary>
    public IReadOnlyDictionary<T, string> ExternalToInternalIds => _adapterReader.GetExternaltoInternalIdMappings();

    /// <summary>
    /// Mapping of internal EA GUIDs to external identifiers (EA -> external).
    /// </summary>
    public IReadOnlyDictionary<string, T> InternalToExternalIds => _adapterReader.GetInternalToExternalIdMappings();

    /// <summary>
    /// The root EA GUID currently used as the starting point for reading items.
    /// </summary>
    public string RootEAGuid { get; set; }

    /// <summary>
    /// Gets the API connector instance used by the reader.
    /// </summary>
    /// <returns>The API connector.</returns>
    public IApiConnector<T> ApiConnector => _adapterReader.GetApiConnector();

    /// <summary>
    /// Builds a mapping between an external item id and the EA GUID used for diagramming/deployment.
    /// </summary>
    /// <param name="externalId">The external API item identifier.</param>
    /// <param name="internalId">The EA element GUID to map to.</param>
    public void MapExternalIdToEaGuid(T externalId, string internalId)
    {
        // Goes through the reader's locked path, so the same one-to-one checks and exceptions
        // apply.
        _adapterReader.MapExternalIdToEaGuid(externalId, internalId);
    }

    /// <summary>
    /// Builds a mapping between an external item id and the EA GUID used for diagramming/deployment.
    /// </summary>
    /// <param name="externalId">The external API item identifier.</param>
    /// <param name="internalId">The EA element GUID to map to.</param>
    public async Task MapExternalIdToEaGuidAsync(T externalId, string internalId)
    {
        await _adapterReader.MapExternalIdToEaGuidAsync(externalId, internalId);
    }
}
