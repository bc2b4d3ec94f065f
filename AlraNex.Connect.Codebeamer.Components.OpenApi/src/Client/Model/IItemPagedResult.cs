namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model
{
    /// <summary>
    /// Interface for paginated result with List of items in a particular page.
    /// </summary>
    public interface IItemPagedResult<T>: IPagedResult
    {
        /// <summary>
        /// Gets or sets the list of Items associated
        /// </summary>
        T[] Items { get; set; }
    }
}
