namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// Messages of the REST API's error answers that callers compare with.
    /// </summary>
    public static class RestMessages
    {
        public static class Tracker
        {
            public const string NotFound = "Tracker is not found.";
        }
    }
}
