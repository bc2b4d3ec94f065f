using Newtonsoft.Json;

namespace MelteBex.Components.Codebeamer.OpenApi.Model.Extension;

/// <summary>
/// Body of the children PUT routes: the complete ordered list of children.
/// </summary>
public class UpdateChildrenRequest
{
    [JsonProperty("children")]
    public List<Itemref> Children { get; set; } = new List<Itemref>();
}
