using System;

namespace AlraNex.Connect.Common.Connector.Contract
{
    /// <summary>
    /// When the class needs to be initialized but it is not.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class NotInitializedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotInitializedException"/> class.
        /// </summary>
        public NotInitializedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotInitializedException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public NotInitializedException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotInitializedException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
        public NotInitializedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
