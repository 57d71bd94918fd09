using System;
using Auth0.Core.Exceptions;

namespace Galritra.Core.Authentication
{
    /// <summary>
    /// A failure of the sign-in service, with the HTTP status it answered.
    /// </summary>
    public class Auth0Exception : Exception
    {
        public Auth0Exception(ApiException ex) : base(ex.Message, ex)
        {
            StatusCode = ex.StatusCode;
        }

        public Auth0Exception(string message, int statusCode) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }
}
