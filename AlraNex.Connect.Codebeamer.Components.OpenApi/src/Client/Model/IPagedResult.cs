namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model
{
    /// <summary>
    /// Base interface for all paginated results.
    /// </summary>
    public interface IPagedResult
    {
        /// <summary>
        /// Gets or Sets the page number associated.
        /// </summary>
        int Page { get; set; }

        /// <summary>
        /// Gets or Sets the maximum number of items associated in a particular page
        /// </summary>
        int PageSize { get; set; }

        /// <summary>
        /// Gets or Sets the total number of items obtained as result
        /// </summary>
        int Total { get; set; }
    }
}
