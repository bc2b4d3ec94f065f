namespace AlraNex.Connect.EALinkService.Contract
{
    /// <summary>
    /// Data passed through the pipe.
    /// </summary>
    public class PipeLinkData
    {
        /// <summary>
        /// Gets or sets the database connection string to open.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the Id of the package to navigate to.
        /// </summary>
        public string ModelObjectGuid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this LinkService instance should quit.
        /// </summary>
        public bool Handled { get; set; }
    }
}
