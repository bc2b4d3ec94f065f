/*
 * Wraps a typed payload with the success flag and message that the non-generic interface exposes.
 */
using AlraNex.Connect.Common.Authentication.Contracts;

namespace AlraNex.Connect.Common.Authentication.OpenIdConnect;

public class OperationResult<T> : IOperationResult
{
    public bool Success { get; set; }
    public string Message { get; set; }
    public T Result { get; set; }

    /// <summary>
    /// Defaults mean success with an empty message; Result stays default(T) until set.
    /// </summary>
    public OperationResult(bool success = true, string message = "")
    {
        Success = success;
        Message = message;
    }
}
