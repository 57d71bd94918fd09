using System;

namespace Galritra.Core.Email
{
    /// <summary>
    /// Exception ocurred when working with the email client
    /// </summary>
    public class EmailClientException : Exception
    {
        public EmailClientException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying mail failure as InnerException, preserving its stack trace.
        /// </summary>
        public EmailClientException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
