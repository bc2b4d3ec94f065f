/*
 * Outcome of an operation: success, not found, error or cancellation.
 */
namespace AlraNex.Connect.Common.Net;

public enum OperationResultState
{
    Success,
    NotFound,
    Error,
    Canceled
}
