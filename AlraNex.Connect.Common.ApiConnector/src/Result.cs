/*
 * Wraps an operation's outcome as either a success carrying a value or a failure carrying a
 * message. The constructor is private, so instances come only from the static factories. The Error
 * overloads take the message from a string, an exception or another IResult, so a failure can be
 * passed on to a result of a different value type.
 */
using System;

namespace AlraNex.Connect.Common.ApiConnector
{
    public class Result<T> : IResult
    {
        private Result()
        { }

        public bool IsOk { get; private set; }
        public string Message { get; private set; }
        public T Value { get; private set; }

        public static Result<T> Ok(T value)
        {
            return new Result<T>()
            {
                IsOk = true,
                Value = value,
            };
        }

        public static Result<T> Error(string message)
        {
            return new Result<T>()
            {
                IsOk = false,
                Message = message,
            };
        }

        public static Result<T> Error(Exception ex)
        {
            return new Result<T>()
            {
                IsOk = false,
                Message = ex.Message
            };
        }

        /// <summary>
        /// Only the message is carried over, and the new result is always a failure with Value left
        /// at default(T).
        /// </summary>
        public static Result<T> Error(IResult otherResult)
        {
            return new Result<T>()
            {
                IsOk = false,
                Message = otherResult.Message,
            };
        }
    }
}
