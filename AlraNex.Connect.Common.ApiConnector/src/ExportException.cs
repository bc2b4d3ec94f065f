/*
 * Abstract base for export errors carrying only a message.
 */
using System;

namespace AlraNex.Connect.Common.ApiConnector
{
    public abstract class ExportException : Exception
    {
        public ExportException(string message)
            : base(message) {}
        
    }
}
