namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Provides properties for accessing product-specific identification and link information.
/// </summary>
/// <remarks>This interface enables retrieval of essential product metadata, such as connector identification,
/// license details, and related web links. Implementations of this interface are expected to supply accurate product
/// information for use in various UI and integration scenarios.</remarks>
public interface INameAndLinkService
{
    /// <summary>
    /// Gets the connector's id.
    /// </summary>
    string ConnectorId { get; }

    /// <summary>
    /// Gets the name of the license used for licensing.
    /// </summary>
    string LicenseName { get; }

    /// <summary>
    /// Gets the name of the product as displayed in the UI.
    /// </summary>
    string ProductDisplayName { get; }

    /// <summary>
    /// Gets the link to the product's roadmap.
    /// </summary>
    string GetRoadmapLink();

    /// <summary>
    /// Gets the link to the product's "What's New" page.
    /// </summary>
    string GetWhatsNewLink();
}
