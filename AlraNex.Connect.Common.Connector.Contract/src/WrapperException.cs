/*
 * Defines the wrapper's own exception type with the three usual constructors: none, a message, or
 * a message with an inner exception.
 */
using System;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public class WrapperException : Exception
    {
        public WrapperException()
        {
        }

        public WrapperException(string message)
           : base(message)
        {
        }

        public WrapperException(string message, Exception innerException)
           : base(message, innerException)
        {
        }
    }
}
