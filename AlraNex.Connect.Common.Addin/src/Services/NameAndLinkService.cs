namespace AlraNex.Connect.Common.Addin.Services
{
    using AlraNex.Connect.Common.Addin.Services.Contracts;

    /// <summary>
    /// Basic implementation of INameAndLinkService.
    /// </summary>
    public abstract class NameAndLinkService : INameAndLinkService
    {
        /// <summary>
        /// All three values are fixed at construction and exposed read-only; nothing here checks
        /// them for null or empty.
        /// </summary>
        private readonly string connectorId;
        private readonly string productDisplayName;
        private readonly string licenseName;

        /// <summary>
        /// Initializes a new instance of the <see cref="NameAndLinkService"/> class.
        /// </summary>
        /// <param name="connectorId">The Id of the connector.</param>
        /// <param name="productDisplayName">The product name shown to users.</param>
        /// <param name="licenseName">The name of the license.</param>
        public NameAndLinkService(
            string connectorId,
            string productDisplayName,
            string licenseName)
        {
            this.connectorId = connectorId;
            this.productDisplayName = productDisplayName;
            this.licenseName = licenseName;
        }

        /// <summary>
        /// Gets the connectorId.
        /// </summary>
        /// <value>
        /// The connector id.
        /// </value>
        public string ConnectorId
        {
            get { return this.connectorId; }
        }

        /// <summary>
        /// Gets the ProductDisplayName.
        /// </summary>
        /// <value>
        /// The product display name.
        /// </value>
        public string ProductDisplayName
        {
            get { return this.productDisplayName; }
        }

        /// <summary>
        /// Gets the LicenseName.
        /// </summary>
        /// <value>
        /// The license name.
        /// </value>
        public string LicenseName
        {
            get { return this.licenseName; }
        }

        /// <summary>
        /// Gets the roadmap link.
        /// </summary>
        /// <returns>A string with an absolute uri.</returns>
        public string GetRoadmapLink()
        {
            // ConnectorId is inserted as given with no escaping, so it must already be a valid URL
            // path segment; for example, connector id "abc" gives ".../abc/roadmap/".
            return $"https://help.vendor.example/{this.ConnectorId}/roadmap/";
        }

        /// <summary>
        /// Gets the what's new link.
        /// </summary>
        /// <returns>A string with an absolute uri.</returns>
        public string GetWhatsNewLink()
        {
            // Built the same way as the roadmap link but ends in a page file, not a trailing
            // slash.
            return $"https://help.vendor.example/{this.ConnectorId}/whatsnew.html";
        }
    }
}
