/*
 * Adds a multipart PUT to Flurl requests, built like Flurl's own PostMultipartAsync: the callback
 * fills the parts before the request is sent.
 */
using Flurl;
using Flurl.Http;
using Flurl.Http.Content;

namespace AlraNex.Connect.Common.RestApi.Extensions;

public static class FlurlMultiPartExtensions
{
    public static Task<IFlurlResponse> PutMultipartAsync(
        this IFlurlRequest request,
        Action<CapturedMultipartContent> buildContent,
        HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead,
        CancellationToken cancellationToken = default)
    {
        // Uses the request's settings, so the parts follow the request's own configuration.
        var content = new CapturedMultipartContent(request.Settings);
        buildContent(content);

        return request.SendAsync(System.Net.Http.HttpMethod.Put, content, completionOption: completionOption, cancellationToken: cancellationToken);
    }
}
