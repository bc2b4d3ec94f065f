using AlraNex.Connect.Common.ApiConnector.Contracts;
using MelteBex.UniqueMint.Contracts;
using MelteBex.DataModels.UniqueMint.MetaData;

namespace AlraNex.Connect.Common.ApiConnector.Models;

/// <summary>
/// Provides a base implementation for an intermediate object that can be represented
/// as UniqueMint connectors/items and can supply its own <see cref="Identifier"/>.
/// </summary>
/// <typeparam name="T">The external API identifier type.</typeparam>
public abstract class IntermediateObjectItem<T> : ItemApi<T>, IIntermediateObjectItem
{
    /// <summary>
    /// Indicates whether this item originates from the external API (as opposed to EA-owned content).
    /// When true, the producer can skip re-reading this item if it is already known.
    /// </summary>
    protected bool _originatesFromEa;

    /// <summary>
    /// Cached identifier for this item in UniqueMint space once created.
    /// </summary>
    protected Identifier _identifier;

    /// <inheritdoc />
    public bool OriginatesFromEa => _originatesFromEa;

    /// <inheritdoc />
    public Identifier Identifier => _identifier ?? UpdateIdentifier();

    /// <summary>
    /// Updates and returns the identifier used to address this item in EA/UniqueMint.
    /// </summary>
    /// <returns>The updated identifier instance.</returns>
    protected abstract Identifier UpdateIdentifier();

    /// <inheritdoc />
    public abstract IntermediateObjectBuilder CreateIntermediateObjectBuilder(Identifier overrideIdentifier = null);
}
