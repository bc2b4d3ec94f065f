using Newtonsoft.Json;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model
{
    /// <summary>
    /// Interface for Tracker or Workingset Information
    /// </summary>
    public interface ITrackerInfo 
    {
        /// <summary>
        /// Gets the string representation of FieldDefination.
        /// </summary>
        [JsonProperty("fieldDefinitionString")]
        string FieldDefinitionString {  get; set; } 

        /// <summary>
        /// Gets the Id of the Tracker or Workingset.
        /// </summary>
        int Id { get; }
    }
}
