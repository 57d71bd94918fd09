// Stand-in for Microsoft.AspNet.WebPages' System.Web.Helpers.AntiForgery (not served): the check
// that the anti-forgery cookie token and the form token belong together. Plain: they must be equal
// and not empty.
using System.Web.Mvc;

namespace System.Web.Helpers
{
    public static class AntiForgery
    {
        public static void Validate(string cookieToken, string formToken)
        {
            if (string.IsNullOrEmpty(cookieToken) || string.IsNullOrEmpty(formToken) || !string.Equals(cookieToken, formToken, StringComparison.Ordinal))
            {
                throw new HttpAntiForgeryException("The anti-forgery token could not be validated.");
            }
        }
    }
}

namespace System.Web.Mvc
{
    public class HttpAntiForgeryException : HttpException
    {
        public HttpAntiForgeryException(string message) : base(message) { }
    }
}
