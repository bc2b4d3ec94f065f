/*
 * Contract for reporting whether an operation succeeded, with an accompanying message.
 */
namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface IOperationResult
{
    string Message { get; set; }
    bool Success { get; set; }
}
