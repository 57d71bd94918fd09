/*
 * Wraps the Auth0 authentication and management APIs for OWIN sign-in setup, password login,
 * signup, user lookup, password change and password reset by email. Configure must run before any
 * other call, since it stores the domain, client credentials and connection and sets the flags
 * that StartUp and the client factories check; a required flag that is off makes them throw
 * Auth0Exception. Each management call first fetches a fresh client-credentials token over HTTP
 * and then builds a new ManagementApiClient, while authentication calls build a new
 * AuthenticationApiClient. ApiException from the Auth0 library is rethrown wrapped in
 * Auth0Exception, and other exceptions pass through unchanged.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Threading.Tasks;
using System.Web.Helpers;
using Auth0.AuthenticationApi;
using Auth0.AuthenticationApi.Models;
using Auth0.Core.Exceptions;
using Auth0.ManagementApi;
using Auth0.ManagementApi.Models;
using Auth0.Owin;
using Galritra.Core.Email;
using Newtonsoft.Json;
using Owin;
using RestSharp;
using RestSharp.Contrib;
using ApiException = Auth0.Core.Exceptions.ApiException;

namespace Galritra.Core.Authentication
{
    internal sealed class Auth0Manager : IAuth0Manager
    {
        /// <summary>
        /// Email sender used only by ResetPasswordAsync, and only once ConfigureEmailClient has set
        /// _isEmailClientConfigured.
        /// </summary>
        private readonly IEmailClient _emailClient;
        private string _clientId;
        private string _clientSecret;
        private string _connection;
        private string _domain;
        /// <summary>
        /// Set by Configure once domain, client id and connection are present; required by StartUp
        /// and by every authentication API call.
        /// </summary>
        bool _isAuthenticatorConfigured;
        /// <summary>
        /// Set by ConfigureEmailClient; while false, ResetPasswordAsync returns false instead of
        /// changing the password.
        /// </summary>
        bool _isEmailClientConfigured;
        /// <summary>
        /// True only when Configure got a non-empty client secret and management token; required by
        /// StartUp and every management API call, so the three-argument Configure leaves management
        /// features unusable.
        /// </summary>
        bool _isManagerConfigured;
        private string _managementToken;

        /// <summary>
        /// Every feature starts unconfigured; callers must call Configure, and ConfigureEmailClient
        /// for resets, before using the manager.
        /// </summary>
        public Auth0Manager(IEmailClient emailClient)
        {
            _emailClient = emailClient;
            _isAuthenticatorConfigured = false;
            _isManagerConfigured = false;
            _isEmailClientConfigured = false;
        }

        public void StartUp(IAppBuilder app)
        {
            // Both checks throw Auth0Exception when false, so StartUp fails unless the
            // five-argument Configure ran first with a client secret and management token.
            IsAuthenticatorConfigured(true);
            IsManagerConfigured(true);
            var provider = new Auth0AuthenticationProvider
            {
                OnReturnEndpoint = context =>
                {
                    // Validation runs only when the state parameter contains an xsrf= entry; other
                    // returns continue without this check.
                    if (context.Request.Query["state"] != null && context.Request.Query["state"].Contains("xsrf="))
                    {
                        // The state value is itself parsed as a query string, so a state of
                        // a=1&xsrf=abc gives query["xsrf"] equal to abc.
                        NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Query["state"]);
                        // AntiForgery.Validate throws when the cookie token and the xsrf token
                        // taken from state do not form a valid pair, which aborts the return.
                        AntiForgery.Validate(context.Request.Cookies["__RequestVerificationToken"], query["xsrf"]);
                    }
                    // Returns an already completed task because the handler does no asynchronous
                    // work.
                    return Task.FromResult(0);
                }
            };
            app.UseAuth0Authentication(_clientId, _clientSecret, _domain, "/", "Auth0", null, true, "openid", provider, true, "/");
        }

        public void Configure(string domain, string clientId, string clientSecret, string managementToken, string connection)
        {
            // Empty strings are rejected the same as null; the client secret and management token
            // are not checked because they are optional.
            if (string.IsNullOrEmpty(domain))
                throw new ArgumentNullException($"domain", "There is no Auth0 domain provided.");
            if (string.IsNullOrEmpty(clientId))
                throw new ArgumentNullException($"clientId", "There is no Auth0 client id provided.");
            if (string.IsNullOrEmpty(connection))
                throw new ArgumentNullException($"connection", "There is no Auth0 connection provided.");

            _clientId = clientId;
            _clientSecret = clientSecret;
            _connection = connection;
            _domain = domain;
            _managementToken = managementToken;
            _isAuthenticatorConfigured = true;
            // For example, the three-argument overload passes an empty secret and token, which
            // enables login and user-info calls but leaves every management call throwing.
            _isManagerConfigured = !string.IsNullOrEmpty(clientSecret) && !string.IsNullOrEmpty(managementToken);
        }

        public void Configure(string domain, string clientId, string connection)
        {
            // Forwards empty secret and token, so only authentication features become available.
            Configure(domain, clientId, string.Empty, string.Empty, connection);
        }

        public void ConfigureEmailClient(string server, int port, string username, string password)
        {
            _emailClient.Configure(server, port, username, password);
            // The flag is set after the client accepts the settings, so a throwing Configure
            // leaves resets disabled.
            _isEmailClientConfigured = true;
        }

        public async Task<bool> ResetPasswordAsync(string emailAddress)
        {
            try
            {
                // The lookup goes through the management API; a missing user surfaces as
                // ArgumentException, which the catch below does not wrap.
                var info = await GetUserByEmailAddressAsync(emailAddress);
                if (info == null)
                    throw new ArgumentException($"There is no user with email address: '{emailAddress}'.");

                var managementClient = GetManagementClient();
                // Takes the first 12 characters of a hyphenated GUID string: 8 hex digits, a
                // hyphen and 3 more hex digits, e.g. 1a2b3c4d-5e6f-... gives 1a2b3c4d-5e6.
                var password = Guid.NewGuid().ToString().Substring(0, 12);
                var request = new UserUpdateRequest
                {
                    ClientId = _clientId,
                    Connection = _connection,
                    Password = password
                };

                // Without a configured email client the method returns false before UpdateAsync,
                // so the stored password is not changed unless the new one can be mailed.
                if (!IsEmailClientConfigured(false))
                    return false;
                // The new password is set through the management API for the looked-up user id on
                // the configured connection.
                User user = await managementClient.Users.UpdateAsync(info.UserId, request);
                if (IsEmailClientConfigured(false))
                {
                    var template =
                        "<div>\ufeff<div><div style=\"display:none\"></div><div tabindex=\"0\"><div style=\"margin:0; padding:0\"><div><div topmargin=\"0\" leftmargin=\"0\"><table align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr><td align=\"center\" valign=\"top\" style=\"width:694px!important; margin:0; max-width:694px!important\">\ufeff<table width=\"694\" align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr style=\"height:25px\"><td width=\"20\" valign=\"middle\" style=\"color:#085B5F; font-family:'Segoe UI',Arial,sans-serif; font-size:12px; font-weight:normal\" bgcolor=\"#085B5F\">– </td><td width=\"354\" align=\"left\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px; font-weight:normal\" bgcolor=\"#085B5F\">Galritra</td><td width=\"300\" align=\"right\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px; font-weight:normal\" bgcolor=\"#085B5F\">Password reset</td><td width=\"20\" valign=\"middle\" style=\"color:#085B5F; font-family:'Segoe UI',Arial,sans-serif; font-size:12px; font-weight:normal\" bgcolor=\"#085B5F\">– </td></tr></tbody></table><table width=\"694\" align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr><td width=\"694\"><img src=\"https://portal.vendor.example/images/emailbanner.jpg\"> </td></tr></tbody></table><br><table width=\"100%\" align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td><td width=\"654\" align=\"left\" valign=\"middle\" style=\"color:#444444; font-family:'Segoe UI',Arial,sans-serif; font-size:24px; font-weight:400\"><span style='color: rgb(68, 68, 68); font-family: \"Segoe UI\",Arial,sans-serif,serif,\"EmojiFont\"; text-decoration: none;'>You have requested to reset your password.</span></td><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td></tr></tbody></table><div><table width=\"100%\" align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td><td width=\"654\" valign=\"middle\" style=\"border-bottom:solid 1px #DADADA; color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">- </td><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td></tr><tr><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td><td width=\"654\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">- </td><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td></tr></tbody></table><table width=\"100%\" align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td><td width=\"200\" align=\"left\" style=\"color:#444444; font-family:'Segoe UI',Arial,sans-serif; font-size:12px; font-weight:400; vertical-align:text-top\">Password:</td><td width=\"454\" align=\"left\" style=\"color:#444444; font-family:'Segoe UI',Arial,sans-serif; font-size:12px; font-weight:400; vertical-align:text-top\">[PASSWORD]</td><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td></tr></tbody></table></div>\ufeff<span style=\"color:#ffffff; font-size:1px\"></span><table width=\"100%\" align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td><td width=\"654\" valign=\"middle\" style=\"border-bottom:solid 1px #DADADA; color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">- </td><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td></tr></tbody></table><table width=\"100%\" align=\"center\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tbody><tr><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td><td width=\"654\" align=\"right\" valign=\"middle\" style=\"color:#444444; font-family:'Segoe UI',Arial,sans-serif; font-size:10px; font-weight:400\"><a style=\"color:#444444; text-decoration:none\" href=\"http://www.vendor.example/\" target=\"_blank\" rel=\"noopener noreferrer\">Galritra Modules</a></td><td width=\"20\" valign=\"middle\" style=\"color:#ffffff; font-family:'Segoe UI',Arial,sans-serif; font-size:12px\">– </td></tr></tbody></table></td></tr></tbody></table></div></div></div></div><div style=\"display:none\"></div></div></div>";
                    // The generated password replaces the [PASSWORD] marker in the HTML body,
                    // which is then mailed to the requested address with no cc or bcc.
                    template = template.Replace("[PASSWORD]", password);
                    _emailClient.SendMail("noreply@vendor.example", emailAddress, string.Empty, string.Empty, "New password",
                        template);
                }
                return true;
            }
            catch (ApiException ex)
            {
                // Only Auth0 API failures are wrapped; the ArgumentException for an unknown
                // address propagates as it is.
                throw new Auth0Exception(ex);
            }
        }


        public async Task<Auth0UserInfo> GetUserByEmailAddressAsync(string emailAddress)
        {
            try
            {
                var managementClient = GetManagementClient();
                // Backslashes are doubled before quotes are escaped so the backslash added for
                // each quote is not doubled again; e.g. a"b becomes a\"b inside the email:"..."
                // search query.
                var escapedEmailAddress = emailAddress?.Replace("\\", "\\\\").Replace("\"", "\\\"");
                var users =
                    await
                        managementClient.Users.GetAllAsync(null, null, null, null, null, null, null,
                            $"email:\"{escapedEmailAddress}\"");
                if ((users == null) || (users.Count == 0))
                    return null;
                // When several users match, only the first returned is used; no match gives null.
                return new Auth0UserInfo(users[0]);
            }
            catch (ApiException ex)
            {
                throw new Auth0Exception(ex);
            }
        }

        public async Task<Auth0UserInfo> GetUserByTokenAsync(string token)
        {
            try
            {
                var authenticationClient = GetAuthenticationClient();
                var user = await authenticationClient.GetUserInfoAsync(token);
                // Token keeps the access token passed in, and IdToken stays empty on this path.
                return user == null ? default(Auth0UserInfo) : new Auth0UserInfo(user, token);
            }
            catch (ApiException ex)
            {
                throw new Auth0Exception(ex);
            }
        }

        public async Task UpdatePasswordAsync(string username, string oldPassword, string newPassword)
        {
            try
            {
                // Logging in with the old password proves the caller knows it; a wrong pair throws
                // before any update is made.
                var user = await LoginAsync(username, oldPassword);
                var managementClient = GetManagementClient();
                var request = new UserUpdateRequest
                {
                    ClientId = _clientId,
                    Connection = _connection,
                    Password = newPassword,
                    VerifyPassword = false
                };
                // The update targets the user id returned by that login.
                var result = await managementClient.Users.UpdateAsync(user.UserId, request);
            }
            catch (ApiException ex)
            {
                throw new Auth0Exception(ex);
            }
        }

        public async Task<Auth0UserInfo> LoginAsync(string username, string password)
        {
            try
            {
                var client = GetAuthenticationClient();
                // Resource-owner password grant: the username and password are exchanged directly
                // for tokens using the client id and secret.
                var result = await client.GetTokenAsync(new ResourceOwnerTokenRequest
                {
                    ClientId = _clientId,
                    ClientSecret = _clientSecret,
                    Username = username,
                    Password = password
                });
                // This UnauthorizedAccessException is not an ApiException, so it leaves the method
                // unwrapped.
                if ((result == null) || (string.IsNullOrEmpty(result.AccessToken)))
                    throw new UnauthorizedAccessException("The combination of user id and password is not correct.");

                // The access token is used again to fetch the profile, and both it and the id
                // token are kept in the returned info.
                var user = await client.GetUserInfoAsync(result.AccessToken);
                return new Auth0UserInfo(user, result.AccessToken, result.IdToken);
            }
            catch (ApiException ex)
            {
                throw new Auth0Exception(ex);
            }
        }

        public async Task<Auth0UserInfo> SignupAsync(string emailAddress, string password)
        {
            try
            {
                // Add the new user for the specified database connection.
                var managementClient = GetManagementClient();
                // The user is created in the configured connection; when the API returns no user
                // object, the code below falls back to a lookup by email to get the user id.
                User result = await managementClient.Users.CreateAsync(new UserCreateRequest
                {
                    Connection = _connection,
                    Email = emailAddress,
                    Password = password,
                    VerifyEmail = false
                });

                // Build the information of the new user so we have the user id to return.
                var user = result != null ? new Auth0UserInfo(result) : await GetUserByEmailAddressAsync(emailAddress);
                return user;
            }
            catch (ApiException ex)
            {
                throw new Auth0Exception(ex);
            }
        }

        private IManagementApiClient GetManagementClient()
        {
            IsManagerConfigured(true);
            // Every call fetches a new management token over HTTP; nothing is cached between
            // calls, so each management operation costs an extra token request.
            return new ManagementApiClient(GetManagementToken(), new Uri($"https://{_domain}/api/v2"));
        }

        private IAuthenticationApiClient GetAuthenticationClient()
        {
            IsAuthenticatorConfigured(true);
            // Authentication API calls need only the domain, not a management token.
            return new AuthenticationApiClient(new Uri($"https://{_domain}/"));
        }

        private string GetManagementToken()
        {
            // Create the new client for the token endpoint.
            var client = new RestClient($"https://{_domain}/oauth/token");
            var request = new RestRequest(Method.POST);
            // Client-credentials request whose audience is the tenant's management API v2,
            // matching the base address used in GetManagementClient.
            var body = new
            {
                client_id = _clientId,
                client_secret = _clientSecret,
                audience = $"https://{_domain}/api/v2/",
                grant_type = "client_credentials"
            };
            request.AddHeader("content-type", "application/json");
            request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
            // Execute is synchronous, so the calling async method blocks on this request; any
            // status other than 200 becomes a WebException, which is not wrapped in
            // Auth0Exception.
            var response = client.Execute(request);
            if (response.StatusCode != HttpStatusCode.OK)
                throw new WebException("Could not retrieve the management token.");

            // Only access_token is read from the deserialized TokenResult.
            var result = JsonConvert.DeserializeObject<TokenResult>(response.Content);
            return result.access_token;
        }

        bool IsAuthenticatorConfigured(bool throwException)
        {
            return IsConfigured(_isAuthenticatorConfigured, throwException);
        }

        bool IsManagerConfigured(bool throwException)
        {
            return IsConfigured(_isManagerConfigured, throwException);
        }

        bool IsEmailClientConfigured(bool throwException)
        {
            return IsConfigured(_isEmailClientConfigured, throwException);
        }

        bool IsConfigured(bool configured, bool throwException)
        {
            // Throws only when the flag is false and the caller asked for an exception; otherwise
            // returns the flag, letting callers like ResetPasswordAsync branch on it.
            if (!configured & throwException)
                throw new Auth0Exception("The Auth0 manager is not configured", 500);
            return configured;
        }
    }
}
