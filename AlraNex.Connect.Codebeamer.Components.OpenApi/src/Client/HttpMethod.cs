namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// HTTP methods supported by the API client
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// Values are explicit, so reordering members keeps each one's number.
        /// </summary>
        Get = 0,
        Post = 1,
        Put = 2,
        Delete = 3,
        Head = 4,
        Options = 5,
        Patch = 6
    }
}
