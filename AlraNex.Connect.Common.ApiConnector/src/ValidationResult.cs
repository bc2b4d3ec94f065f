/*
 * Reports the outcome of a connection check as a state plus an optional message, with a shorthand
 * factory for success.
 */
namespace AlraNex.Connect.Common.ApiConnector
{
    public class ValidationResult
    {
        /// <summary>
        /// None is the first member, so a default ConnectionState is None.
        /// </summary>
        public enum ConnectionState
        {
            None,
            Successful,
            InvalidUrlPath,
            InvalidUrlHost,
            InvalidCredentials,
            TokenExpired,
            TokenInvalid,
            GeneralError,
            Canceled,
            RestApiNotSupported,
            CertificateIssue
        }

        public ConnectionState State { get; set;}
        public string Message { get; set;}

        public ValidationResult(ConnectionState status, string message = "")
        { 
            State = status;
            Message = message;
        }

        /// <summary>
        /// Success prints only "Successful". Any other state prints as "State: Message", e.g.
        /// "TokenExpired: " followed by the message, which defaults to empty.
        /// </summary>
        public override string ToString()
        {
            if (State == ConnectionState.Successful)
                return $"{State}";
            return $"{State}: {Message}";
        }

        public static ValidationResult Successful()
        {
            return new ValidationResult(ConnectionState.Successful);
        }
    }
}
