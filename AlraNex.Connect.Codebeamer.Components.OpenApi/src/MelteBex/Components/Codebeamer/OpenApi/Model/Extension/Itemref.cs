using Newtonsoft.Json;

namespace MelteBex.Components.Codebeamer.OpenApi.Model.Extension;

/// <summary>
/// Reference to a child item as the children routes send and return it. Property names are lower case to follow
/// the JSON of those routes.
/// </summary>
public class Itemref
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }

    [JsonProperty("type")]
    public string type { get; set; }
}
