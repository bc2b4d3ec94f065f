/*
 * Models the outcome of an operation, mostly an HTTP call, as a state, an error message, an
 * optional HTTP status and the calling member's name, which CallerMemberName fills in at each
 * factory call. An error result can wrap an earlier result, copying its state, message and status
 * and linking to it, so GetCallerStack can list the members a failure passed through. Exceptions
 * become results through the FlurlHttpException extension, or ReadErrorContentAsync takes the
 * message from a JSON error body through IExtractOperationError. OperationResultItem and
 * OperationResultList add a single item or an array.
 */
using Flurl.Http;
using AlraNex.Connect.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Net;

[System.Diagnostics.DebuggerDisplay("State: {State}, ErrorMessage: {ErrorMessage}")]
public class OperationResult
{
    public const string ERRORMESSAGE_CONNECTION_TIMEOUT = "Connection timed out";
    public const string ERRORMESSAGE_SERVERDOWN = "Server is down";

    /// <summary>
    /// The result this one wraps, or null; following these links from the newest result gives the
    /// chain that GetCallerStack walks.
    /// </summary>
    protected OperationResult? _operationResultStack;

    /// <summary>
    /// State comes from the wrapped result, so Error(OperationResult) yields whatever state it is
    /// given, including Success or NotFound.
    /// </summary>
    protected OperationResult(OperationResult operationResult, string caller) : this(operationResult.State, caller)
    {
        _operationResultStack = operationResult;
        ErrorMessage = operationResult.ErrorMessage;
        StatusCode = operationResult.StatusCode;
    }
    /// <summary>
    /// Unlike the int? overload, this keeps State as Error even when the status is 404.
    /// </summary>
    protected OperationResult(string errorMessage, HttpStatusCode statusCode, string caller) : this(
        OperationResultState.Error, caller)
    {
        ErrorMessage = errorMessage;
        StatusCode = statusCode;
    }

    public string ErrorMessage { get; set; } = "";

    private string _caller = string.Empty;

    /// <summary>
    /// Only Success sets a status, OK; other states leave StatusCode null until a constructor
    /// assigns one.
    /// </summary>
    protected OperationResult(OperationResultState state, string caller)
    {
        _caller = caller;
        State = state;
        if (state == OperationResultState.Success)
        {
            StatusCode = HttpStatusCode.OK;
        }
    }
    /// <summary>
    /// Status 404 gives State NotFound and 500 gives Error; a null status leaves State as Error and
    /// StatusCode null.
    /// </summary>
    protected OperationResult(string errorMessage, int? statusCode, string caller) : this(
        OperationResultState.Error, caller)
    {
        ErrorMessage = errorMessage;
        if (statusCode.HasValue)
        {
            StatusCode = (HttpStatusCode)statusCode.Value;
            if (StatusCode == HttpStatusCode.NotFound)
            {
                State = OperationResultState.NotFound;
            }
        }
    }

    public bool IsSuccess => State == OperationResultState.Success;

    public OperationResultState State { get; protected set; }

    public string Caller => _caller;

    /// <summary>
    /// Lists this result's caller first, then each wrapped result's caller; if GetUser wraps a
    /// failure from LoadUser, the list is GetUser, LoadUser.
    /// </summary>
    public IEnumerable<string> GetCallerStack()
    {
        var callerStack = new List<string>();
        callerStack.Add(_caller);
        var operationResultStack = _operationResultStack;
        while(operationResultStack != null)
        {
            callerStack.Add(operationResultStack.Caller);
            operationResultStack = operationResultStack._operationResultStack;   
        }
        return callerStack;
    }

    public HttpStatusCode? StatusCode { get; protected set; } = null;

    public static OperationResult Success([CallerMemberName] string? caller = null)
    {
        return new OperationResult(OperationResultState.Success, caller!);
    }

    public static OperationResult Error(string errorMessage, int? statusCode = null, [CallerMemberName] string? caller = null)
    {
        return new OperationResult(errorMessage, statusCode, caller!);
    }
    public static OperationResult Error(OperationResult operationErrorResult, [CallerMemberName] string? caller = null)
    {
        return new OperationResult(operationErrorResult, caller!);
    }

    /// <summary>
    /// Flurl failures keep their HTTP status, so a 404 becomes NotFound; any other exception gives
    /// the innermost message and no status, and a cancellation stays an Error here.
    /// </summary>
    public static OperationResult Error(Exception ex, [CallerMemberName] string? caller = null)
    {
        if (ex is FlurlHttpException flurlEx)
        {
            var messageExceptionHttpStatusCode = flurlEx.GetErrorMessage();
           
            return new OperationResult(messageExceptionHttpStatusCode.errorMessage, messageExceptionHttpStatusCode.HttpStatusCode, caller!);
        }
        return new OperationResult(ex.GetBaseException().Message, null, caller!);
    }

    /// <summary>
    /// When the exception carries a response, the body is read as JSON into T and its
    /// GetErrorMessage supplies the text, falling back to the Flurl message if that is null;
    /// without a response this behaves like Error(Exception).
    /// </summary>
    public static async Task<OperationResult> ReadErrorContentAsync<T>(Exception ex, JsonSerializerOptions? options = null, [CallerMemberName] string? caller = null) where T : IExtractOperationError
    {
        if (ex is FlurlHttpException flurlEx)
        {
            if (flurlEx.Call == null || flurlEx.Call.HttpResponseMessage == null)
            {
                var messageExceptionHttpStatusCode = flurlEx.GetErrorMessage();

                return new OperationResult(messageExceptionHttpStatusCode.errorMessage, messageExceptionHttpStatusCode.HttpStatusCode, caller!);
            }
            try
            {
                // The null check above guarantees a response here; a null deserialised body leads
                // to the fallback message.
                var content = await flurlEx.Call?.HttpResponseMessage?.Content.ReadFromJsonAsync<T>(options)!;
                return new OperationResult(content?.GetErrorMessage() ?? flurlEx.Message, flurlEx.StatusCode, caller!);
            }
            catch
            {
                // Any failure reading or parsing the body, such as a non-JSON error page, falls
                // back to the exception's message with its status.
                return new OperationResult(flurlEx.Message, flurlEx.StatusCode, caller!);
            }

        }
        return new OperationResult(ex.GetBaseException().Message, null, caller!);
    }
}

public partial class OperationResultItem<T> : OperationResult
{
    protected OperationResultItem(OperationResultState state, string caller) : base(state, caller)
    {
        Item = default;
    }
    /// <summary>
    /// Wrapping copies the other result's state, message and status; Item stays default.
    /// </summary>
    private OperationResultItem(OperationResult result, string caller) : base(result, caller)
    {
    }
    protected OperationResultItem(string errorMessage, int? statusCode, string caller) : base(errorMessage, statusCode, caller)
    {
    }

    /// <summary>
    /// The private setter means Item is only assigned inside this class, for instance by Error(T,
    /// ...), which returns partial data alongside an error.
    /// </summary>
    public T? Item { get; private set; }

    public static OperationResultItem<T> EmtpySuccess([CallerMemberName] string? caller = null)
    {
        return new OperationResultItem<T>(OperationResultState.Success, caller!);
    }
    /// <summary>
    /// NotFound has no status code and an empty message, since the state constructor sets a status
    /// only for Success.
    /// </summary>
    public static OperationResultItem<T> NotFound([CallerMemberName] string? caller = null)
    {
        return new OperationResultItem<T>(OperationResultState.NotFound, caller!);
    }
    public static OperationResultItem<T> Success(T item, [CallerMemberName] string? caller = null)
    {
        return new OperationResultItem<T>(item, caller!);
    }
    public static OperationResultItem<T> Error(OperationResult operationErrorResult, [CallerMemberName] string? caller = null)
    {
        return new OperationResultItem<T>(operationErrorResult, caller!);
    }
    public static OperationResultItem<T> Error(T item, string errorMessage, int? statusCode = null, [CallerMemberName] string? caller = null)
    {
        return new OperationResultItem<T>(errorMessage, statusCode, caller!) { Item = item };
    }

    public static OperationResultItem<T> Error(string errorMessage, int? statusCode = null, [CallerMemberName] string? caller = null)
    {
        return new OperationResultItem<T>(errorMessage, statusCode, caller!);
    }
    public static OperationResultItem<T> Error(Exception ex, [CallerMemberName] string? caller = null)
    {
        if (ex is FlurlHttpException flurlEx)
        {
            var messageExceptionHttpStatusCode = flurlEx.GetErrorMessage();

            return new OperationResultItem<T>(messageExceptionHttpStatusCode.errorMessage, messageExceptionHttpStatusCode.HttpStatusCode, caller!);
        }

        // The Flurl check runs first, so a FlurlHttpException is mapped by its message and status
        // even when its base exception is a cancellation; other cancellations give Canceled with
        // no message or status.
        if (ex.GetBaseException() is OperationCanceledException)
        {
            return new OperationResultItem<T>(OperationResultState.Canceled, caller!);
        }
        return new OperationResultItem<T>(ex.GetBaseException().Message, null, caller!);
    }

    /// <summary>
    /// TResponse is the shape of the error body and T the item type; the steps match
    /// OperationResult.ReadErrorContentAsync, and cancellation gets no Canceled state here.
    /// </summary>
    public static async Task<OperationResultItem<T>> ReadErrorContentAsync<TResponse>(Exception ex, JsonSerializerOptions? options = null, [CallerMemberName] string? caller = null) where TResponse : IExtractOperationError
    {
        if (ex is FlurlHttpException flurlEx)
        {
            if (flurlEx.Call == null || flurlEx.Call.HttpResponseMessage == null)
            {
                var messageExceptionHttpStatusCode = flurlEx.GetErrorMessage();

                return new OperationResultItem<T>(messageExceptionHttpStatusCode.errorMessage, messageExceptionHttpStatusCode.HttpStatusCode, caller!);
            }
            try
            {
                var content = await flurlEx.Call?.HttpResponseMessage?.Content.ReadFromJsonAsync<TResponse>(options)!;
                return new OperationResultItem<T>(content?.GetErrorMessage() ?? flurlEx.Message, flurlEx.StatusCode, caller!);
            }
            catch
            {
                return new OperationResultItem<T>(flurlEx.Message, flurlEx.StatusCode, caller!);
            }

        }
        return new OperationResultItem<T>(ex.GetBaseException().Message, null, caller!);
    }
}

public class OperationResultList<T> : OperationResult
{
    /// <summary>
    /// Items is never null: it starts empty and Success swaps null for an empty array, so Count is
    /// 0 rather than throwing.
    /// </summary>
    public int Count => Items.Length;
    public T[] Items { get; private set; } = Array.Empty<T>();

    private OperationResultList(OperationResult result, string caller) : base(result, caller)
    {
    }
    private OperationResultList(string errorMessage, int? statusCode, string caller) : base(errorMessage, statusCode, caller)
    {
    }

    private OperationResultList(string caller) : base(OperationResultState.Success, caller)
    {
    }

    /// <summary>
    /// ToArray copies the items, so later changes to the caller's list do not show in the result.
    /// </summary>
    private OperationResultList(IReadOnlyList<T>? items, string caller) : this(caller)
    {
        Items = items?.ToArray() ?? Array.Empty<T>();
    }

    public static OperationResultList<T> EmtpySuccess([CallerMemberName] string? caller = null)
    {
        return new OperationResultList<T>(caller!);
    }

    public static OperationResultList<T> Success(IReadOnlyList<T>? items, [CallerMemberName] string? caller = null)
    {
        return new OperationResultList<T>(items, caller!);
    }

    public static OperationResultList<T> Error(string errorMessage, int? statusCode = null, [CallerMemberName] string? caller = null)
    {
        return new OperationResultList<T>(errorMessage, statusCode, caller!);
    }
    public static OperationResultList<T> Error(OperationResult operationErrorResult, [CallerMemberName] string? caller = null)
    {
        return new OperationResultList<T>(operationErrorResult, caller!);
    }

    /// <summary>
    /// Unlike OperationResultItem, cancellation is not singled out here, so it becomes an Error
    /// carrying the exception's message.
    /// </summary>
    public static OperationResultList<T> Error(Exception ex, [CallerMemberName] string? caller = null)
    {
        if (ex is FlurlHttpException flurlEx)
        {
            var messageExceptionHttpStatusCode = flurlEx.GetErrorMessage();

            return new OperationResultList<T>(messageExceptionHttpStatusCode.errorMessage, messageExceptionHttpStatusCode.HttpStatusCode, caller!);
        }
        return new OperationResultList<T>(ex.GetBaseException().Message, null, caller!);
    }
}
