/*
 * Runs the sign-in lifecycle for a client application through modal GalritraBrowser dialogs and
 * keeps the result in the per-application user info held by Globals. Login shows the login page
 * and then fetches user info. GetUserInfo shows the claims page when no usable token exists or a
 * refresh is forced, deserializes the browser result through IHttpManager, and falls back to Login
 * when logging in is allowed. InitializeHttpClient builds an HttpClient carrying the bearer token
 * after TokenValidator has refreshed an expired token, and Logout clears user info, browser
 * cookies and the stored credential whatever the dialog returns.
 */
using Galritra.Client.Framework.Models;
using Galritra.Core;
using System;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Threading;

namespace Galritra.Client.Framework.Managers
{
    internal class AuthenticationManager : IAuthenticationManager
    {
        #region Member Variables

        private readonly ILoggingManager _loggingManager;
        private readonly ICredentialManager _credentialManager;
        private readonly IHttpManager _httpManager;

        /// <summary>
        /// Created by InitializeHttpClient, which replaces it on each call; GetHttpClient creates
        /// it only when none exists yet.
        /// </summary>
        private HttpClient _httpClient;

        #endregion

        #region Constructors

        public AuthenticationManager
        (
            ICredentialManager credentialManager,
            ILoggingManager loggingManager,
            IHttpManager httpManager
        )
        {
            _credentialManager = credentialManager;
            _loggingManager = loggingManager;
            _httpManager = httpManager;
        }

        #endregion

        #region Win API Functions

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);

        #endregion

        #region Properties

        public HttpClient HttpClient
        {
            get { return _httpClient; }
            set { _httpClient = value; }
        }

        /// <summary>
        /// Holds the result of the most recent Login dialog, set whether or not it was OK.
        /// </summary>
        public DialogResult LoginDialogResult { get; set; }

        #endregion


        /// <summary>
        /// Shows dialog to change tenant
        /// </summary>
        /// <param name="application"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void ChangeTenant(ClientApplication application, int width, int height)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<AuthenticationManager>("ChangeTenant")
                .WithParameter(nameof(application), application)
                .WithParameter(nameof(width), width)
                .WithParameter(nameof(height), height)
                .WithTiming())
            {
                try
                {
                    // Throws UnauthorizedAccessException when no access token can be obtained, so
                    // the tenant dialog never opens without one; CheckToken may itself show the
                    // login dialog.
                    CheckToken(application, block);
                    // With language "NL" the query gets "Language=nl", and the fragment routes the
                    // page to its changeTenant view.
                    var changeTenantUrl = Globals.GetBaseUrl(application) + "settings?collectionName=Projects&Language=" + Globals.GetLanguage(application).ToLowerInvariant() + "#/changeTenant";
                
                    //Ok, change tenant
                    var browser = new GalritraBrowser(application, changeTenantUrl, "ChangeTenant", width, height, false, (string)null, new WebFunctions(application){ Action = "ChangeTenant"}, false, true);
                    browser.ShowDialog();
                    _loggingManager.OK(block);
                }
                catch (Exception ex)
                {
                    //Log an error when something goes wrong
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    // The exception is logged first and then rethrown to the caller.
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Returns "-" when no user info is stored; otherwise it returns the stored access token,
        /// which may be null or empty.
        /// </summary>
        public string GetBearer(ClientApplication application)
        {
            if (Globals.GetUserInfo(application) != null)
            {
                return Globals.GetUserInfo(application).AccessToken;
            }
            else
            {
                return "-";
            }
        }

        public HttpClient GetHttpClient(ClientApplication application)
        {
            if (_httpClient == null)
            {
                // Passes login false, so a missing user is not sent to the login dialog from here.
                this.InitializeHttpClient(application, false);
            }
            return _httpClient;
        }

        public bool Login(ClientApplication application, IWin32Window window = null, int width = 1024, int height = 768, bool scrollable = false)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<AuthenticationManager>("Login")
                .WithParameter(nameof(application), application)
                .WithParameter(nameof(window), window)
                .WithTiming())
            {
                try
                {
                    var callback = "Login";

                    // OR-ing adds TLS 1.2 to the process-wide enabled protocols without removing
                    // the others.
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
                    
                    var browser = new GalritraBrowser(application, Globals.GetBaseUrl(application) + "Account/Login", callback, width, height, scrollable, string.Empty, new WebFunctions(application), false, true);
                    var result = browser.ShowDialog(window);

                    this.LoginDialogResult = result;
                    // Only an OK result fetches user info. Any other result clears it, so the
                    // return value below reflects this attempt alone.
                    if (result == DialogResult.OK)
                    {
                        this.GetUserInfo(application);
                    }
                    else
                    {
                        Globals.SetUserInfo(application, null);
                    }

                    _loggingManager.OK(block);
                    // True only if user info is stored after the dialog; exceptions are logged and
                    // reported as false.
                    return Globals.GetUserInfo(application) != null;
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    return false;
                }
            }
        }


        public bool Logout(ClientApplication application, int width = 0, int height = 0, bool callback = false)
        {
            bool logout = false;
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<AuthenticationManager>("Logout")
                .WithParameter(nameof(application), application)
                .WithTiming())
            {
                try
                {
                    //Force usage of TLS 1.2
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;

                    var galritraBrowser = new GalritraBrowser(application, Globals.GetBaseUrl(application) + "Account/Logout", "Logout", width, height, false, string.Empty, new WebFunctions(application), callback, true);
                    // Only an OK dialog result counts as a successful logout; the cleanup below
                    // runs either way.
                    if (galritraBrowser.ShowDialog() == DialogResult.OK)
                    {
                        logout = true;
                    }
                    _loggingManager.OK(block);
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    // An exception here still falls through to the cookie, user info and
                    // credential cleanup below.
                    logout = false;
                }
            }

            //Always clear User Info and delete browser cookies
            Globals.SetUserInfo(application, null);
            this.ClearCookies();

            //Delete user credentials
            _credentialManager.DeleteCredential(Globals.GetApplicationName(application));

            return logout;
        }

        public bool UserLoggedIn(ClientApplication application, bool login = true)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<AuthenticationManager>("UserLoggedIn")
                .WithParameter(nameof(application), application)
                .WithParameter(nameof(login), login)
                .WithTiming())
            {
                try
                {
                    // Recreates the client on each call, which also refreshes an expired token
                    // before attaching it.
                    InitializeHttpClient(application, login);

                    if (Globals.GetUserInfo(application) == null)
                    {
                        // With login true, a missing user ends up at the login dialog through
                        // GetUserInfo.
                        GetUserInfo(application, login);
                    }

                    _loggingManager.OK(block);

                    if (Globals.GetUserInfo(application) == null)
                    {
                        return false;                        
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    return false;
                }
            }
        }


        public void CheckToken(ClientApplication application, IMonitoredExecutionBlock monitoredExecutionBlock)
        {
            // Fetching user info first shows the claims page when no token is stored and, with the
            // default login flag, the login page if that fails.
            this.GetUserInfo(application);
            //Check if not null and still valid
            if (Globals.GetUserInfo(application) == null || String.IsNullOrEmpty(Globals.GetUserInfo(application).AccessToken))
            {
                // The message comes from the MessageNoAccessToken resource in the application's
                // language culture, and it is logged before being thrown.
                var ex = new UnauthorizedAccessException(Properties.Resources.ResourceManager.GetString("MessageNoAccessToken", new System.Globalization.CultureInfo(Globals.GetLanguage(application))));
                _loggingManager.AddinException(monitoredExecutionBlock, "No Valid Access Token", ex);
                throw ex;
            }
        }

        public void GetUserInfo(ClientApplication application, bool login = true, bool forceRefresh = false, IWin32Window window = null)
        {
            using (var block = _loggingManager.GetExecutionContext().MonitorMethod<AuthenticationManager>("GetUserInfo")
                .WithParameter(nameof(application), application)
                .WithParameter(nameof(login), login)
                .WithParameter(nameof(forceRefresh), forceRefresh)
                .WithParameter(nameof(window), window)
                .WithTiming())
            {
                //Force usage of TLS 1.2
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
                // The claims page opens when there is no user info, when the token is null or
                // empty, or when forceRefresh is set. A stored token with forceRefresh false skips
                // the dialog.
                if (((Globals.GetUserInfo(application) == null || String.IsNullOrEmpty(Globals.GetUserInfo(application).AccessToken)) | forceRefresh))
                {
                    //obtain userinfo from browser
                    try
                    {
                        var loadUrl = Globals.GetBaseUrl(application) + "portal?Language=nl#/claims";
                        var callback = "UserLoggedIn";
                        var height = 0;
                        var width = 0;

                        var browser = new GalritraBrowser(application, loadUrl, callback, width, height, false, string.Empty, new WebFunctions(application), false, true);
                        var result = browser.ShowDialog(window);

                        //Convert browser User Info to .NET object
                        UserInfo userInfo = null;
                        // A non-OK result stores null and replaces any earlier user info, even on
                        // a forced refresh.
                        if (result == DialogResult.OK)
                        {
                            userInfo = _httpManager.HandleBrowserResult<UserInfo>(block, browser.Result);
                        }

                        Globals.SetUserInfo(application, userInfo);
                        _loggingManager.OK(block);
                    }
                    catch (Exception ex)
                    {
                        // A failure is only logged. User info keeps whatever it held before, and
                        // the login fallback below still runs.
                        _loggingManager.AddinException(block, ex == null ? "ERROR" : ex.Message, ex);
                    }
                }

                //Without user info the user has to log in, unless logging in is not required
                if (Globals.GetUserInfo(application) == null && login == true)
                {
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
                    // After an OK login dialog, Login calls GetUserInfo again, which shows the
                    // claims page once more.
                    this.Login(application);
                }
 
            }
        }

        private void ClearCookies()
        {
            //Clear cookie cache
            GalritraBrowser.EndBrowserSession();
            // The return value is not checked; the try only covers the native library being
            // absent.
            try { InternetSetOption(IntPtr.Zero, 42, IntPtr.Zero, 0); } catch (DllNotFoundException) { } // no wininet off Windows

            //Reset UserInfo so that when the page reloads it will once again check if the (now new) token is valid

            Properties.Settings.Default.TokenExpiresAt = DateTime.MinValue;
            // Resets the persisted expiry to DateTime.MinValue and saves the user settings, so the
            // reset survives a restart.
            Properties.Settings.Default.Save();
        }

        private void InitializeHttpClient(ClientApplication application, bool login = false)
        {
            HttpClient = new HttpClient();
            // Each request made through this client times out after 30 seconds.
            HttpClient.Timeout = new TimeSpan(0, 0, 30);
            if (Globals.GetUserInfo(application) != null)
            {
                if (Globals.GetUserInfo(application).AccessToken != null)
                {
                    // The expiry check runs before the header is set, so a refreshed token is
                    // attached rather than the expired one.
                    TokenValidator(application, login);
                    HttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Globals.GetUserInfo(application).AccessToken);
                }
            }
        }

        private void TokenValidator(ClientApplication application, bool login = false)
        {
            if (Globals.GetUserInfo(application) != null)
            {
                var handler = new JwtSecurityTokenHandler();
                var tokenS = handler.ReadToken(Globals.GetUserInfo(application).AccessToken) as JwtSecurityToken;

                // ValidTo is the token's exp claim as UTC, compared with UtcNow. A token that
                // expired one second ago triggers GetUserInfo with forceRefresh true.
                if (DateTime.UtcNow > tokenS.ValidTo)
                {
                    this.GetUserInfo(application, login, true);
                }
            }
        }
    }
}
