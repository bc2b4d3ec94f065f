namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IWikisCommentApi : IWikisCommentApiSync, IWikisCommentApiAsync
    {

    }
}
