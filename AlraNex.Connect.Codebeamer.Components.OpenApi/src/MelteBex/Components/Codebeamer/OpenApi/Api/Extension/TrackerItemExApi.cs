/*
 * Calls the children routes of trackers and tracker items. Each public method hands SendAsync its
 * route, the name and value of the route's id placeholder, an optional body, the operation name
 * and its optional int query values. SendAsync builds the RequestOptions from these, picks the
 * AsynchronousClient call by HTTP verb, and returns the Data of the response after passing it
 * through Checked.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Api;
using MelteBex.Components.Codebeamer.OpenApi.Model.Extension;
using HttpMethod = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.HttpMethod;

namespace MelteBex.Components.Codebeamer.OpenApi.Api.Extension;

/// <summary>
/// The children routes of trackers and tracker items with the models the sorting service uses: children are
/// <see cref="Itemref"/> lists and pages are <see cref="IChildrenResult"/>.
/// </summary>
public class TrackerItemExApi : ApiAccessorBase, ITrackerItemExApi
{
    /// <summary>
    /// The base class takes the configuration, which supplies AsynchronousClient, Configuration and
    /// the request option helpers used below.
    /// </summary>
    public TrackerItemExApi(IOpenApiConfiguration configuration) : base(configuration)
    {
    }

    /// <summary>
    /// The timeout replaces the provider's for every call of this instance.
    /// </summary>
    public TrackerItemExApi(IOpenApiConfiguration configuration, TimeSpan timeout) : base(configuration, timeout)
    {
    }

    /// <summary>
    /// Reads one page of a tracker's children; page and pageSize are only sent when they are given.
    /// </summary>
    public Task<ChildTrackerResult> FindTrackerChildrenAsync(int trackerId, int? page = null, int? pageSize = null, int operationIndex = 0, CancellationToken cancellationToken = default)
        => SendAsync<ChildTrackerResult>(HttpMethod.Get, "/v3/trackers/{trackerId}/children", "trackerId", trackerId, null, "FindTrackerChildren", operationIndex, cancellationToken, ("page", page), ("pageSize", pageSize));

    /// <summary>
    /// Reads one page of a tracker item's children, with the same paging rules as the tracker
    /// route.
    /// </summary>
    public Task<ChildTrackerItemResult> FindTrackerItemChildrenAsync(int itemId, int? page = null, int? pageSize = null, int operationIndex = 0, CancellationToken cancellationToken = default)
        => SendAsync<ChildTrackerItemResult>(HttpMethod.Get, "/v3/items/{itemId}/children", "itemId", itemId, null, "FindTrackerItemChildren", operationIndex, cancellationToken, ("page", page), ("pageSize", pageSize));

    /// <summary>
    /// The body null check runs while the arguments are evaluated, so a missing request throws
    /// ApiException 400 right at the call, before any Task exists and before any request is sent.
    /// </summary>
    public Task<ChildTrackerItemResult> ReplaceChildrenOfTrackerItemAsync(int itemId, UpdateChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = null,
        int operationIndex = 0, CancellationToken cancellationToken = default)
        => SendAsync<ChildTrackerItemResult>(HttpMethod.Put, "/v3/items/{itemId}/children", "itemId", itemId, updateTrackerItemChildrenRequest ?? throw new ApiException(400, "Missing required parameter 'updateTrackerItemChildrenRequest' when calling TrackerItemExApi->ReplaceChildrenOfTrackerItem"),
            "ReplaceChildrenOfTrackerItem", operationIndex, cancellationToken, ("resultPageSize", resultPageSize));

    /// <summary>
    /// PUT of the full ordered child list of a tracker; resultPageSize is sent only when it is
    /// given.
    /// </summary>
    public Task<ChildTrackerResult> ReorderChildrenOfTrackerAsync(int trackerId, UpdateChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = null,
        int operationIndex = 0, CancellationToken cancellationToken = default)
        => SendAsync<ChildTrackerResult>(HttpMethod.Put, "/v3/trackers/{trackerId}/children", "trackerId", trackerId, updateTrackerItemChildrenRequest ?? throw new ApiException(400, "Missing required parameter 'updateTrackerItemChildrenRequest' when calling TrackerItemExApi->ReorderChildrenOfTracker"),
            "ReorderChildrenOfTracker", operationIndex, cancellationToken, ("resultPageSize", resultPageSize));

    /// <summary>
    /// POSTs a new item revision as a child of the tracker and returns the reference of the created
    /// child.
    /// </summary>
    public Task<Itemref> AddChildToTrackerAsync(int trackerId, TrackerItemRevision itemRevision, int operationIndex = 0, CancellationToken cancellationToken = default)
        => SendAsync<Itemref>(HttpMethod.Post, "/v3/trackers/{trackerId}/children", "trackerId", trackerId, itemRevision ?? throw new ApiException(400, "Missing required parameter 'itemRevision' when calling TrackerItemExApi->AddChildToTracker"),
            "AddChildToTracker", operationIndex, cancellationToken);

    /// <summary>
    /// Adds the item as the last child of the tracker item given as <paramref name="trackerId"/>.
    /// </summary>
    public Task<Itemref> AddChildToTrackerItemAsync(int trackerId, TrackerItemRevision itemRevision, int operationIndex = 0, CancellationToken cancellationToken = default)
        => SendAsync<Itemref>(HttpMethod.Post, "/v3/items/{itemId}/children", "itemId", trackerId, itemRevision ?? throw new ApiException(400, "Missing required parameter 'itemRevision' when calling TrackerItemExApi->AddChildToTrackerItem"),
            "AddChildToTrackerItem", operationIndex, cancellationToken);

    /// <summary>
    /// The query tuples keep the parameter name next to its possibly null value, so each route
    /// lists only the names it supports.
    /// </summary>
    private async Task<T> SendAsync<T>(HttpMethod method, string path, string idName, int id, object body, string operation, int operationIndex,
        CancellationToken cancellationToken, params (string Name, int? Value)[] query)
    {
        // "application/json" is listed only when there is a body, and the operation name is
        // qualified with the class name, e.g. "TrackerItemExApi.FindTrackerChildren".
        var options = NewRequestOptions(body == null ? new string[0] : new[] { "application/json" }, "TrackerItemExApi." + operation, operationIndex);
        // The id is bound by placeholder name, so trackerId 42 fills "{trackerId}" in
        // "/v3/trackers/{trackerId}/children".
        options.PathParameters.Add(idName, ClientUtils.ParameterToString(id));
        foreach (var (name, value) in query)
        {
            // Null values are left out of the URL entirely; set ones are appended through the
            // multimap merge, e.g. page 2 gives page=2.
            if (value != null)
                options.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", name, value));
        }
        // Data stays null for GET, which ApiClient then sends with no body.
        options.Data = body;

        // Only Get and Put are matched; every other verb, Post included, goes through PostAsync.
        var response = method switch
        {
            HttpMethod.Get => await AsynchronousClient.GetAsync<T>(path, options, Configuration, cancellationToken).ConfigureAwait(false),
            HttpMethod.Put => await AsynchronousClient.PutAsync<T>(path, options, Configuration, cancellationToken).ConfigureAwait(false),
            _ => await AsynchronousClient.PostAsync<T>(path, options, Configuration, cancellationToken).ConfigureAwait(false),
        };
        // Checked receives the bare operation name, without the class prefix used in the options.
        return Checked(operation, response).Data;
    }
}
