// Stand-in for Auth0-ASPNET-Owin (not served): the OWIN middleware registration for the Auth0
// sign-in and the provider callbacks it calls. Plain: the registration and its options are recorded
// on the app builder; OnReturnEndpoint runs when the host hands a return request to ReturnEndpoint.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Auth0.Owin
{
    /// <summary>
    /// Query or cookie values by name; a missing name reads as null.
    /// </summary>
    public class ReadableStringCollection : Dictionary<string, string>
    {
        public new string this[string key]
        {
            get { string value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }
    }

    public class Auth0Request
    {
        public Auth0Request()
        {
            Query = new ReadableStringCollection();
            Cookies = new ReadableStringCollection();
        }

        public ReadableStringCollection Query { get; private set; }
        public ReadableStringCollection Cookies { get; private set; }
    }

    public class Auth0ReturnEndpointContext
    {
        public Auth0ReturnEndpointContext(Auth0Request request)
        {
            Request = request;
        }

        public Auth0Request Request { get; private set; }
    }

    public class Auth0AuthenticationProvider
    {
        public Func<Auth0ReturnEndpointContext, Task> OnReturnEndpoint { get; set; }

        public Task ReturnEndpoint(Auth0ReturnEndpointContext context)
        {
            return OnReturnEndpoint == null ? Task.FromResult(0) : OnReturnEndpoint(context);
        }
    }

    public class Auth0AuthenticationOptions
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Domain { get; set; }
        public string RedirectPath { get; set; }
        public string AuthenticationType { get; set; }
        public string Caption { get; set; }
        public bool SaveIdToken { get; set; }
        public string Scope { get; set; }
        public Auth0AuthenticationProvider Provider { get; set; }
        public bool SaveRefreshToken { get; set; }
        public string ReturnPath { get; set; }
    }
}

namespace Owin
{
    using Auth0.Owin;

    public static class Auth0AuthenticationExtensions
    {
        /// <summary>
        /// This stub builds the options from the arguments without checking any of them and passes
        /// only the options to app.Use. The Auth0 package instead registers its authentication
        /// middleware with them, and that middleware handles the sign-in redirect and the callback.
        /// </summary>
        public static IAppBuilder UseAuth0Authentication(this IAppBuilder app, string clientId, string clientSecret, string domain, string redirectPath, string authenticationType, string caption, bool saveIdToken, string scope, Auth0AuthenticationProvider provider, bool saveRefreshToken, string returnPath)
        {
            return app.Use(typeof(Auth0AuthenticationOptions), new Auth0AuthenticationOptions
            {
                ClientId = clientId,
                ClientSecret = clientSecret,
                Domain = domain,
                RedirectPath = redirectPath,
                AuthenticationType = authenticationType,
                Caption = caption,
                SaveIdToken = saveIdToken,
                Scope = scope,
                Provider = provider,
                SaveRefreshToken = saveRefreshToken,
                ReturnPath = returnPath
            });
        }
    }
}
