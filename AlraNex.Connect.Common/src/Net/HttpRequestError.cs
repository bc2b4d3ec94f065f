using System.Net;

namespace System.Net.Http;

/// <summary>
/// The kind of failure of an HTTP request (newer BCL member that net48 and the package Polyfill lack).
/// </summary>
public enum HttpRequestError
{
    Unknown = 0,
    NameResolutionError,
    ConnectionError,
    SecureConnectionError,
    HttpProtocolError,
    ExtendedConnectNotSupported,
    VersionNegotiationError,
    UserAuthenticationError,
    ProxyTunnelError,
    InvalidResponse,
    ResponseEnded,
    ConfigurationLimitExceeded,
}

/// <summary>
/// HttpRequestException.HttpRequestError and StatusCode for net48, read from the inner WebException's status.
/// </summary>
public static class HttpRequestExceptionPolyfill
{
    extension(HttpRequestException exception)
    {
        public HttpRequestError HttpRequestError => (exception.InnerException as WebException)?.Status switch
        {
            WebExceptionStatus.NameResolutionFailure or WebExceptionStatus.ProxyNameResolutionFailure => HttpRequestError.NameResolutionError,
            WebExceptionStatus.ConnectFailure or WebExceptionStatus.ConnectionClosed => HttpRequestError.ConnectionError,
            WebExceptionStatus.SecureChannelFailure or WebExceptionStatus.TrustFailure => HttpRequestError.SecureConnectionError,
            WebExceptionStatus.ServerProtocolViolation => HttpRequestError.HttpProtocolError,
            WebExceptionStatus.ReceiveFailure => HttpRequestError.ResponseEnded,
            _ => HttpRequestError.Unknown,
        };

        public HttpStatusCode? StatusCode => ((exception.InnerException as WebException)?.Response as HttpWebResponse)?.StatusCode;
    }
}
