/*
 * Page of a tracker's children as Newtonsoft.Json reads it: itemRefs fills Children, and page,
 * pageSize and total keep their JSON names.
 */
using Newtonsoft.Json;

namespace MelteBex.Components.Codebeamer.OpenApi.Model.Extension;

/// <summary>
/// Paged children of a tracker.
/// </summary>
public class ChildTrackerResult : IChildrenResult
{
    [JsonProperty("itemRefs")]
    public Itemref[] Children { get; set; }

    [JsonProperty("page")]
    public int page { get; set; }

    [JsonProperty("pageSize")]
    public int pageSize { get; set; }

    [JsonProperty("total")]
    public int total { get; set; }
}
