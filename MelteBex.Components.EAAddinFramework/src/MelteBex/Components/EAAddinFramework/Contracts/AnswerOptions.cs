namespace MelteBex.Components.EAAddinFramework.Contracts
{
    /// <summary>How much a repository answer holds: with collections, the child GUID lists are filled.</summary>
    public class AnswerOptions
    {
        public static AnswerOptions Default => new();

        public bool LoadCollections { get; set; }

        public static AnswerOptions WithCollection(bool loadCollections) => new() { LoadCollections = loadCollections };
    }
}
