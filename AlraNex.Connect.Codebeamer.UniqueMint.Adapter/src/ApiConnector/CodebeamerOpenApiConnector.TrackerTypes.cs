/*
 * Reads tracker type and tracker field metadata from Codebeamer through the generated OpenAPI
 * client. Each method follows the same sequence: get a configuration from the authentication
 * provider, build a new TrackerApi from it, run the request through ApiCall.ExecuteAsync, save the
 * result with SerializeToJsonFileAsync, and return it. The configuration is requested again on
 * every call rather than kept in a field. Only the public GetTrackerTypesAsync logs failures,
 * while the private methods pass exceptions straight to the caller.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication;
using Newtonsoft.Json;
using NLog;
using MessagesTracker = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestMessages.Tracker;
using TrackerItemApi = AlraNex.Connect.Codebeamer.Components.OpenApi.Api.TrackerItemApi;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
    private async Task<AbstractField?> GetTrackerTypeFieldAsync(int trackerTypeId, int fieldId)
    {
        var configuration = await _authenticationProvider.GetOpenApiConfigurationAsync();

        var trackerApi = new TrackerApi(configuration);

        AbstractField? field = await ApiCall.ExecuteAsync(() => trackerApi.GetTrackerFieldAsync(trackerTypeId, fieldId));

        // The file name carries only fieldId, so the same field id read under different tracker
        // types gets the same name.
        await SerializeToJsonFileAsync(field, $"trackertypefield_{fieldId}");

        return field;
    }

    private async Task<List<FieldReference>> GetFieldsAsync(int trackerId)
    {
        var configuration = await _authenticationProvider.GetOpenApiConfigurationAsync();

        var trackerApi = new TrackerApi(configuration);

        List<FieldReference> fields = await ApiCall.ExecuteAsync(() => trackerApi.GetTrackerFieldsAsync(trackerId));

        // The name leaves out trackerId, so the field lists of every tracker are saved under one
        // name.
        await SerializeToJsonFileAsync(fields, "trackertypefields");

        return fields;
    }

    private async Task<List<TrackerTypeReference>> GetTrackerTypesOpenApiAsync()
    {
        var configuration = await _authenticationProvider.GetOpenApiConfigurationAsync();

        var trackerApi = new TrackerApi(configuration);

        List<TrackerTypeReference> trackerTypes = await ApiCall.ExecuteAsync(() => trackerApi.GetTrackerTypesAsync());

        await SerializeToJsonFileAsync(trackerTypes, "trackertypes");

        return trackerTypes;
    }

    public async Task<List<TrackerTypeReference?>> GetTrackerTypesAsync()
    {
        try
        {
            var configuration = await _authenticationProvider.GetOpenApiConfigurationAsync();

            var trackerApi = new TrackerApi(configuration);

            List<TrackerTypeReference> trackerTypes = await ApiCall.ExecuteAsync(() => trackerApi.GetTrackerTypesAsync());

            await SerializeToJsonFileAsync(trackerTypes, "trackertypes");

            return trackerTypes;
        }
        catch (Exception e)
        {
            // Logs and then rethrows with a bare throw, so the caller still gets the failure with
            // its original stack trace.
            _logger.Error(e);
            throw;
        }
    }
}
