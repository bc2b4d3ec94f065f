/*
 * Exposes an HTTP error's status code, body and headers; ApiCallLimiter reads ErrorCode and
 * Retry-After.
 */
namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface IApiException
{
    public int ErrorCode { get; set; }
    public object ErrorContent { get; }
    public IDictionary<string, IList<string>> Headers { get; }
    public HttpRequestError HttpRequestError { get; set; }
}
