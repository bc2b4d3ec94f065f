/*
 * Turns a FlurlHttpException into an error text and its HTTP status, which the OperationResult
 * factories use to build error results.
 */
using Flurl.Http;
using System.Net;
using System.Net.Http;

namespace AlraNex.Connect.Common.Extensions
{
    public static class HttpExceptionExtensions
    {
        public static (string errorMessage, int? HttpStatusCode) GetErrorMessage(this FlurlHttpException flurlEx)
        {
            if (flurlEx.InnerException is HttpRequestException httpRequestEx)
            {
                // Transport failures append the HttpRequestError kind and the innermost
                // exception's message.
                return ($"{flurlEx.Message} - {httpRequestEx.HttpRequestError}: {httpRequestEx.GetBaseException().Message}", flurlEx.StatusCode);
            }
            return (flurlEx.Message, flurlEx.StatusCode);
        }
    }

}
