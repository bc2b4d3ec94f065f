/*
 * Places a Codebeamer tracker item under a given parent through the OpenAPI client, and hands
 * sort-order and hierarchy synchronisation to a shared service. SortItemAsync builds a new
 * authenticated client on each call and chooses between the tracker-level and item-level child
 * endpoints.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Reader;
using AlraNex.Connect.Common.ApiConnector.Writer;
using MelteBex.Components.Codebeamer.OpenApi.Api.Extension;
using MelteBex.Components.Codebeamer.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using MelteBex.Components.Codebeamer.OpenApi.Model.Extension;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
    public async Task SortItemAsync(int itemId, int parentId)
    {
        // The configuration is requested again on every call rather than cached, so each sort
        // builds its client from whatever the provider returns at that moment.
        var configuration = await _authenticationProvider.GetOpenApiConfigurationAsync().ConfigureAwait(false);
        var codebeamerClient = new TrackerItemExApi(configuration);

        var itemRef = new TrackerItemRevision { Id = itemId };

        // A parent equal to RootId means a top-level position, so the item is added as a child of
        // the tracker instead of another item.
        if (parentId == RootId)
            await ApiCall.ExecuteAsync(() => codebeamerClient.AddChildToTrackerAsync(RootId, itemRef)).ConfigureAwait(false);
        else
            await ApiCall.ExecuteAsync(() => codebeamerClient.AddChildToTrackerItemAsync(parentId, itemRef)).ConfigureAwait(false);
    }

    public override async Task SyncSortAndHierarchyAsync(CancellationToken cancellationToken = default)
    {
        await _sortAndHierarchyService.SyncSortOrderAndHierarchyAsync(true, cancellationToken);
    }
}
