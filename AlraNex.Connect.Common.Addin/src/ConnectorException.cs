/*
 * Exception type for connector failures, offering the standard constructors: none, a message, or a
 * message with an inner exception.
 */
using System;

namespace AlraNex.Connect.Common.Addin;

/// <summary>
///     Connector-related exception.
/// </summary>
public class ConnectorException : Exception
{
    public ConnectorException(){}

    public ConnectorException(string message) : base(message){}

    public ConnectorException(string message, Exception innerException) : base(message, innerException){}
}
