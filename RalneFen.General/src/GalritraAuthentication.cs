/*
 * Signs the user in to the RalneFen client, loads their account context, checks product licences,
 * and builds the HTTP and web clients used to call the application and web services. LoginUser
 * drives the flow. It asks the shared authentication manager to log in and falls back to an access
 * token kept in the registry. It then fetches the user context, may switch the selected tenant to
 * the last used database, and finally checks out licences and reports problems in message boxes.
 * Login state lives in the framework's user-info store, keyed by ClientApplication.RalneFen, and
 * in Global.ClientContextViewModel, which most methods here read or replace. Every client factory
 * runs TokenValidator before attaching the bearer token, so building a client can itself renew or
 * clear the stored user info.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using System.Windows.Forms;
using Galritra.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Galritra.Client.Framework;
using Galritra.Client.Framework.Managers;
using System.Data.SqlClient;
using Microsoft.IdentityModel.Tokens;
using RalneFen.ViewModels;
using RalneFen.WinRegistry;
using RalneFen.Definitions;
using RalneFen.AzureHelper;
using RalneFen.General.Resources;
using RalneFen.Models;
using RalneFen.Logging;

namespace RalneFen.General
{
    /// <summary>
    /// All members are static, so the login state read here and ErrorMessage are shared by every
    /// caller in the process.
    /// </summary>
    public class GalritraAuthentication
    {
        /// <summary>
        /// Used as the Accept header on the HttpClient instances, as the Content-Type on the
        /// WebClient, and as the media type of the user update body.
        /// </summary>
        private static string _mediatype = "application/json";

        /// <summary>
        /// Gets or sets the user-friendly error message.
        /// </summary>
        /// <value>
        /// The user-friendly error message.
        /// </value>
        public static string ErrorMessage { get; set; }
      
        /// <summary>
        /// Returns true only when a non-empty token is stored, a context with a user was loaded,
        /// and at least one licence result for a product with menu items came back licensed; every
        /// other outcome returns false. Any failure in the licence stage shows a message box owned
        /// by the optional window.
        /// </summary>
        public static bool LoginUser(IWin32Window window = null)
        {
            bool returnValue = false;
            // Taken before the log scope so the same manager serves both the login call and, in
            // the failure branch, the LoginDialogResult check.
            IAuthenticationManager authenticationManager = Global.GetAuthentication();
              
            using (var lm = new LogMethod("RalneFen", "GalritraAuthentication.LoginUser"))
            {
                if (Global.WriteDebugInfo)
                {
                    Logging.Logging.ForApp("RalneFen").LogText("authenticationManager.Login", "start");
                }
                // The stored-token fallback runs only when the manager's login fails and
                // Global.OnGalritraDomain() holds.
                if (!authenticationManager.Login(ClientApplication.RalneFen, window) && Global.OnGalritraDomain())
                {
                    // Reads the token saved under the user's registry configuration; the
                    // empty-string default means a missing value simply skips the fallback.
                    string accessToken = DalrivikRegistry.GetRegValue(@"Config\User", "AccessToken", string.Empty);
                    if (!string.IsNullOrEmpty(accessToken))
                    {
                        if (Global.WriteDebugInfo)
                        {
                            Logging.Logging.ForApp("RalneFen").LogText("use stored token", "stored access token found");
                        }
                        // A stored token is accepted only while its JWT expiry has not passed; it
                        // is then installed as a new UserInfo that holds just the access token.
                        if (IsAccesTokenValid(accessToken))
                        {
                            var u = new Galritra.Client.Framework.Models.UserInfo();
                            u.AccessToken = accessToken;
                            Globals.SetUserInfo(ClientApplication.RalneFen, u);
                        }
                    }
                }
                if (Global.WriteDebugInfo)
                {
                    Logging.Logging.ForApp("RalneFen").LogText("GetUserContext", string.Format("hasToken={0}", Globals.GetUserInfo(ClientApplication.RalneFen) != null && !string.IsNullOrEmpty(Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken)));
                }
                // A context is fetched whenever any UserInfo exists, even one with an empty token;
                // without one, the previous context is cleared so stale tenant or product data is
                // not reused.
                if (Globals.GetUserInfo(ClientApplication.RalneFen) != null)
                {
                    Global.ClientContextViewModel = GetUserContext();
                } else
                {
                    Global.ClientContextViewModel = null;
                }
                // At this point success means only that the stored UserInfo has a non-empty token;
                // the licence stage below also needs a context with a user, otherwise control goes
                // to the failure branch.
                returnValue = Globals.GetUserInfo(ClientApplication.RalneFen) != null && !string.IsNullOrEmpty(Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken);
                if (returnValue && Global.ClientContextViewModel != null && Global.ClientContextViewModel.User != null)
                {
                    if (Global.WriteDebugInfo)
                    {
                        Logging.Logging.ForApp("RalneFen").LogText("has ClientContextViewModel", Global.ClientContextViewModel.User.Id.ToString());
                    }
                    //controleer welke DB wordt gebruikt..
                    ReconnectUserToDatabase();                                                            
                    // Collects the MainFeatureId of each product that has at least one feature
                    // with at least one menu item; licence results for any other product are
                    // ignored below. For example, products with main features 5 and 7, where only
                    // 7 has menu items, give the list [7].
                    List<int> productMainFeatureIds = Global.ClientContextViewModel.Products.Where(item => item.Features != null && item.Features.Count() > 0 &&
                        item.Features.Where(f => f.MenuItems != null && f.MenuItems.Count() > 0).FirstOrDefault() != null)
                        .Select(item => item.MainFeatureId).ToList();
                    // licenseErrors gathers one line per failing product, and isLicensed turns
                    // true as soon as any relevant product is licensed.
                    var licenseErrors = string.Empty;
                    bool isLicensed = false;

                    // The checked-out results are kept in Global.LicensingResult, and the count
                    // checks after the loop read that same list.
                    Global.LicensingResult = RESTProvider.CheckOutLicense();

                    foreach (LicensingResult licensingResult in Global.LicensingResult)
                    {
                        // int.Parse throws on a non-numeric ProductCoreId, and nothing here
                        // catches it, so the exception leaves LoginUser. A core id of "0" is
                        // skipped even when 0 is in the feature list.
                        if (productMainFeatureIds.Contains(int.Parse(licensingResult.ProductCoreId)) && !licensingResult.ProductCoreId.Equals("0"))
                        {
                            if (Global.WriteDebugInfo)
                            {
                                Logging.Logging.ForApp("RalneFen").LogText("LicensingResult " + licensingResult.ProductName, $"{licensingResult.IsLicensed}");
                            }
                            string statusText = string.Empty;
                            // For an unlicensed result, known status codes map to localized
                            // messages, the two plain-text statuses are kept as written, and any
                            // other status is shown verbatim.
                            if (!licensingResult.IsLicensed)
                            {
                                switch (licensingResult.Status)
                                {
                                    case "UNKNOWN":
                                        statusText = Resources.RalneFenResourceManager.GetResourceString("MessageWrongLoginData");
                                        break;
                                    case "ERROR":
                                        statusText = Resources.RalneFenResourceManager.GetResourceString("MessageErrorDuringLogin");
                                        break;
                                    case "LOCKED":
                                        statusText = Resources.RalneFenResourceManager.GetResourceString("MessageLockedOut");
                                        break;
                                    case "EXPIRED":
                                        statusText = Resources.RalneFenResourceManager.GetResourceString("MessageLocalExpired");
                                        break;
                                    case "Feature not found":
                                        statusText = "Feature not found";
                                        break;
                                    case "No license available":
                                        statusText = "No license available";
                                        break;
                                    default:
                                        statusText = licensingResult.Status;
                                        break;
                                }
                            }
                            else
                            {
                                // One licensed product is enough for the whole login to succeed,
                                // even if other products report errors.
                                isLicensed = true;
                            }
                            // Only unlicensed results produce statusText, so an unlicensed result
                            // whose Status is null or empty adds nothing to licenseErrors.
                            if (!string.IsNullOrEmpty(statusText))
                            {
                                // ErrorMessage is appended when an earlier web call has set it, so
                                // the log shows the service's own message next to the licence
                                // status.
                                string addErrorMessage = !string.IsNullOrEmpty(GalritraAuthentication.ErrorMessage) ? "\n\n" + GalritraAuthentication.ErrorMessage : string.Empty;
                                Logging.Logging.ForApp("RalneFen").LogText("LicenseCheck", string.Format("Error getting license for {0}, message {1}", licensingResult.ProductName, statusText) + addErrorMessage);
                                licenseErrors += (string.Format(Resources.RalneFenResourceManager.GetResourceString("MessageErrorGetLicenseForProductDescription"), licensingResult.ProductName, statusText)) + "\n";
                            }
                        }
                    }
                    // Per-product errors take precedence and are shown even when another product
                    // is licensed and the login succeeds. With no errors and nothing licensed, an
                    // empty result list means no product is linked to the user. A non-empty list
                    // means no result matched a product with menu items.
                    if (!string.IsNullOrEmpty(licenseErrors))
                    {
                        string addErrorMessage = !string.IsNullOrEmpty(GalritraAuthentication.ErrorMessage) ? "\n\n" + GalritraAuthentication.ErrorMessage : string.Empty;
                        System.Windows.Forms.MessageBox.Show(window, Resources.RalneFenResourceManager.GetResourceString("MessageOneOrMoreLicensesNotAvailable") + "\n\n" + licenseErrors + addErrorMessage,
                            Resources.RalneFenResourceManager.GetResourceString("RalneFenAuthentication"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (!isLicensed && Global.LicensingResult.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(window, Resources.RalneFenResourceManager.GetResourceString("MessageNoProductAssociatedUser"),
                            Resources.RalneFenResourceManager.GetResourceString("RalneFenAuthentication") + " - " + Resources.RalneFenResourceManager.GetResourceString("LabelNoLicense"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else if (!isLicensed && Global.LicensingResult.Count > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(window, Resources.RalneFenResourceManager.GetResourceString("MessageNoValidProductAssociatedUser"), Resources.RalneFenResourceManager.GetResourceString("RalneFenAuthentication") + " - " + Resources.RalneFenResourceManager.GetResourceString("LabelNoLicense"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // The final result rests on the licence check alone; a valid token and context
                    // are not enough.
                    returnValue = isLicensed;
                }
                else
                {
                    // Reached when there is no token or no context with a user. The error box
                    // appears only when the login dialog was confirmed, so cancelling the dialog
                    // fails without a message.
                    bool authManagerResult = false;
                    try
                    {
                        authManagerResult = authenticationManager.LoginDialogResult == DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        // If reading LoginDialogResult throws, the case is treated as confirmed,
                        // and the error box is still shown.
                        authManagerResult = true;
                    }
                    if (authManagerResult)
                    {
                        // Includes the message from the last failed service call, if any, beneath
                        // the generic login failure text.
                        string addErrorMessage = !string.IsNullOrEmpty(GalritraAuthentication.ErrorMessage) ? "\n\n" + GalritraAuthentication.ErrorMessage : string.Empty;
                        MessageBox.Show(window, Resources.RalneFenResourceManager.GetResourceString("UnableToLogin") + addErrorMessage, Resources.RalneFenResourceManager.GetResourceString("RalneFenAuthentication"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    }
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Switches the user's selected tenant to the one stored as the last used database,
        /// comparing tenant ids with the stored string case-insensitively. Nothing happens when
        /// there is no context, tenant list, user or stored value, when the tenant already matches,
        /// or when no available tenant has that id. On a switch, the user is saved and the whole
        /// context is reloaded, so Global.ClientContextViewModel is replaced, by null if the reload
        /// fails.
        /// </summary>
        public static void ReconnectUserToDatabase()
        {
            string lastDB = InfoHelper.GetLastDatabase();
            if (Global.ClientContextViewModel != null && Global.ClientContextViewModel.AvailableTenants != null && Global.ClientContextViewModel.User != null && !string.IsNullOrEmpty(lastDB))
            {
                var currentTenantId = Global.ClientContextViewModel.User.SelectedTenantId;
                if (!Global.ClientContextViewModel.User.SelectedTenantId.ToString().Equals(lastDB, StringComparison.InvariantCultureIgnoreCase))
                {
                    TenantViewModel defaultTenant = Global.ClientContextViewModel.AvailableTenants.Where(item => item.Id.ToString().Equals(lastDB, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                    if (defaultTenant != null)
                    {
                        // Both the context's Tenant and the user's SelectedTenantId are set before
                        // UpdateUser, which serializes the User from
                        // Global.ClientContextViewModel.
                        Global.ClientContextViewModel.Tenant = defaultTenant;
                        Global.ClientContextViewModel.User.SelectedTenantId = defaultTenant.Id;
                        UpdateUser();
                        Global.ClientContextViewModel = GetUserContext();
                    }
                }
            }
        }

        /// <summary>
        /// Logs out through the authentication manager, then clears local state whatever that call
        /// returned. The user info becomes an empty UserInfo rather than null, and the context is
        /// dropped.
        /// </summary>
        public static bool LogoffUser(IWin32Window window = null)
        {
            bool returnValue = Global.GetAuthentication().Logout(ClientApplication.RalneFen);
            Globals.SetUserInfo(ClientApplication.RalneFen, new Galritra.Client.Framework.Models.UserInfo());
            Global.ClientContextViewModel = null;
            return returnValue;
        }
        /// <summary>
        /// Defers entirely to the authentication manager; the stored token and its expiry are not
        /// inspected here.
        /// </summary>
        public static bool IsUserLoggedIn(IWin32Window window = null)
        {
            return Global.GetAuthentication().UserLoggedIn(ClientApplication.RalneFen);
        }

        /// <summary>
        /// Gets the user context.
        /// Local StaticDecriptor webservice may not be running, needs a fallback.
        /// </summary>
        /// <returns></returns>
        public static ClientContextViewModel GetUserContext()
        {
            // Runs the web-service request on the thread pool and blocks on Result, so a UI-thread
            // caller waits up to the client's two-minute timeout. Request failures give null,
            // while errors thrown while building the client surface as an AggregateException.
            return Task.Run(() => GetHttpWebUserContext()).Result;
        }

        /// <summary>
        /// Gets the HTTP user context from local static decriptor Web Api
        /// </summary>
        /// <returns></returns>
        private static async Task<ClientContextViewModel> GetHttpUserContext()
        {
            // Reset so that a message from an earlier call does not carry over; it is set again
            // only when the service returns an error body with a message.
            ErrorMessage = string.Empty;

            using (var client = GetAppHttpClient())
            {
                ClientContextViewModel returnValue = null;
                string keyName = "getusercontext";
                try
                {
                    // Resolves to api/application/?client=true relative to the application base
                    // address.
                    string endPoint = string.Format("{0}/application/?client=true", "api");
                    //GET Method  
                    HttpResponseMessage response = await client.GetAsync(endPoint);
                    if (response.IsSuccessStatusCode)
                    {
                        string stringValue = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(stringValue))
                        {
                            var responseValue = JsonConvert.DeserializeObject<ClientContextViewModel>(stringValue);
                            if (responseValue != null)
                            {
                                returnValue = responseValue;
                            }
                        }
                    }
                    else
                    {
                        // A failure body is read as a Web API HttpError to take its Message for
                        // display; a body that is not valid JSON makes DeserializeObject throw,
                        // which lands in the catch below.
                        string jsonContent = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(jsonContent))
                        {
                            var httpError = JsonConvert.DeserializeObject<HttpError>(jsonContent);
                            if (httpError != null)
                            {
                                ErrorMessage = httpError.Message;
                            }
                            Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Error, "Error getting usercontext", jsonContent);
                        }
                        // A 500, or a 401 while a context with a user is already loaded, reuses
                        // the previous context as long as CheckLicensingError allows it. A 401
                        // without such a context returns null and leaves the counter alone, and
                        // any other status resets the counter and returns null.
                        if (response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            if (CheckLicensingError(keyName))
                            {
                                returnValue = Global.ClientContextViewModel;
                            }
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            if (Global.ClientContextViewModel != null && Global.ClientContextViewModel.User != null)
                            {
                                if (CheckLicensingError(keyName))
                                {
                                    returnValue = Global.ClientContextViewModel;
                                }
                            }
                        }
                        else
                        {
                            if (Global.LicensingErrorCount.ContainsKey(keyName))
                            {
                                Global.LicensingErrorCount[keyName] = 0;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A timeout counts toward the same retry allowance as a 500; any other
                    // exception returns null, and every exception is logged.
                    if (ex is TaskCanceledException)
                    {
                        if (CheckLicensingError(keyName))
                        {
                            returnValue =Global.ClientContextViewModel;
                        }
                    }
                    Logging.Logging.ForApp("RalneFen").LogException(ex);
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Counts tolerated failures per key in the shared Global.LicensingErrorCount and returns
        /// true while the count after incrementing is below 3. The third failure returns false and
        /// resets the counter to 0, so repeated failures give true, true, false, true, true, false,
        /// and so on.
        /// </summary>
        private static bool CheckLicensingError(string keyName)
        {
            bool allowContinue = false;
            if (!Global.LicensingErrorCount.ContainsKey(keyName))
            {
                Global.LicensingErrorCount.Add(keyName, 1);
            }
            else
            {
                Global.LicensingErrorCount[keyName]++;
            }
            if (Global.LicensingErrorCount[keyName] < 3)
            {
                allowContinue = true;
            }
            else
            {
                //Reset counter to 0
                Global.LicensingErrorCount[keyName] = 0;
            }
            return allowContinue;
        }

        /// <summary>
        /// Gets the user context.
        /// Local StaticDecriptor webservice may not be running, needs a fallback.
        /// </summary>
        /// <returns></returns>
        public static ClientContextViewModel GetWebUserContext()
        {
            // Blocks on the same GetHttpWebUserContext call as GetUserContext, with the same
            // null-on-failure result.
            return Task.Run(() => GetHttpWebUserContext()).Result;
        }

        /// <summary>
        /// Logs of from auth0
        /// </summary>
        /// <returns></returns>
        private static async Task<string> LogoffFromAuth0()
        {
            using (var client = GetAppHttpClient())
            {
                string returnValue = null;
                Globals.SetUserInfo(ClientApplication.RalneFen, null);
                try
                {
                    string endPoint = string.Format("Account/Logout");
                    //GET Method  
                    HttpResponseMessage response = await client.GetAsync(endPoint);
                    if (response.IsSuccessStatusCode)
                    {
                        string stringValue = await response.Content.ReadAsStringAsync();
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logging.ForApp("RalneFen").LogException(ex);
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Requests the client context from the web service with the assembly version in the path,
        /// as in api/licensing/getclientcontextviewmodel/V=&lt;version&gt;/. The deserialized
        /// context is returned for a success status with a non-empty body. Any other status, an
        /// empty body or an exception gives null, and ErrorMessage is left untouched.
        /// </summary>
        private static async Task<ClientContextViewModel> GetHttpWebUserContext()
        {
            // The client is built outside the try, so failures while building it, such as a
            // malformed Global.WebUrl, reach the caller instead of being logged.
            using (var client = GetWebHttpClient())
            {
                ClientContextViewModel returnValue = null;
                try
                {
                    string endPoint = string.Format("api/licensing/getclientcontextviewmodel/V={0}/", InfoHelper.GetAssemblyVersion());
                    //GET Method  
                    HttpResponseMessage response = await client.GetAsync(endPoint);
                    
                    if (response.IsSuccessStatusCode)
                    {
                        string stringValue = await response.Content.ReadAsStringAsync();
                        if (!string.IsNullOrEmpty(stringValue))
                        {
                            var responseValue = JsonConvert.DeserializeObject<ClientContextViewModel>(stringValue);
                            if (responseValue != null)
                            {
                                returnValue = responseValue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logging.ForApp("RalneFen").LogException(ex);
                }
                return returnValue;
            }
        }




        /// <summary>
        /// Updates the current user.
        /// </summary>
        /// <returns></returns>
        public static bool UpdateUser()
        {
            // Blocks on the async update; it returns true only when the service answers 200 with a
            // body that deserializes to a user.
            return Task.Run(() => UpdateUserASync()).Result;
        }
        /// <summary>
        /// Updates the user asynchronous.
        /// </summary>
        /// <returns></returns>
        private static async Task<bool> UpdateUserASync()
        {
            using (var client = GetAppHttpClient())
            {
                bool returnValue = false;
                // Global.ClientContextViewModel must be non-null here, because this line runs
                // before the try; a null User is serialized as JSON null.
                var content = new StringContent(JsonConvert.SerializeObject(Global.ClientContextViewModel.User), Encoding.UTF8, _mediatype);
                string endPoint = "";
                HttpResponseMessage response;
                try
                {
                    // The address is Global.AppUrl plus "api/user" (endPoint is empty); HttpClient
                    // combines it with the client's BaseAddress only when that string is relative.
                    response = await client.PutAsync(Global.AppUrl + "api/user" + endPoint, content);
                }
                catch (Exception ex)
                {
                    // Transport failures put the exception text in ErrorMessage for display and
                    // return false.
                    ErrorMessage = ex.Message;
                    Logging.Logging.ForApp("RalneFen").LogException(ex);
                    return returnValue;
                }
                // Any status other than 200, including other 2xx codes, records the reason phrase
                // and returns false.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    ErrorMessage = response.ReasonPhrase;
                }
                else if (response.Content != null)
                {
                    // parse the response body.
                    var stringValue = await response.Content.ReadAsStringAsync();
                    if (!string.IsNullOrEmpty(stringValue))
                    {
                        var model = JsonConvert.DeserializeObject<UserViewModel>(stringValue);
                        returnValue = model != null;
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Gets the applications web HTTP client.
        /// </summary>
        /// <returns></returns>
        public static HttpClient GetAppHttpClient(bool login = false)
        {
            HttpClient returnValue = new HttpClient();
            returnValue.Timeout = new TimeSpan(0, 2, 0);
            // Adds TLS 1.2 to the process-wide setting without removing other protocols, which
            // affects every connection made through ServicePointManager, not just this client.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            {
                returnValue.BaseAddress = new Uri(Globals.GetBaseUrl(ClientApplication.RalneFen));
                returnValue.DefaultRequestHeaders.Accept.Clear();
                returnValue.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(GalritraAuthentication._mediatype));
                if (Globals.GetUserInfo(ClientApplication.RalneFen) != null &&
                    Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken != null)
                {
                    // TokenValidator may renew or clear the stored user info, so the token is read
                    // again after it returns rather than before.
                    if (TokenValidator(login))
                    {
                        returnValue.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken);
                    }
                    else
                    {
                        Logging.Logging.ForApp("RalneFen").LogText(LogEntryType.Warning, "GetAppClient", "No valid token");
                    }
                }
                else
                {
                    Logging.Logging.ForApp("RalneFen").LogText(LogEntryType.Warning, "GetAppClient", "Globals.GetUserInfo == null of Token == null");
                }
                // Every request also carries the client's assembly version in the x-tm-clientver
                // header.
                returnValue.DefaultRequestHeaders.Add("x-tm-clientver", InfoHelper.GetAssemblyVersion());
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the web HTTP client.
        /// </summary>
        /// <returns></returns>
        public static HttpClient GetWebHttpClient(bool login = false)
        {
            HttpClient returnValue = new HttpClient();
            returnValue.Timeout = new TimeSpan(0, 2, 0);
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            {
                returnValue.BaseAddress = new Uri(Global.WebUrl);
                returnValue.DefaultRequestHeaders.Accept.Clear();
                returnValue.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_mediatype));
                if (Globals.GetUserInfo(ClientApplication.RalneFen) != null &&
                    Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken != null)
                {
                    if (TokenValidator(login))
                    {
                        returnValue.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken);
                    }
                }
                returnValue.DefaultRequestHeaders.Add("x-tm-clientver", InfoHelper.GetAssemblyVersion());
            }
            return returnValue;
        }

        /// <summary>
        /// Client for the identity service, with a 30-second timeout and no version header; the
        /// token check runs with the default login flag.
        /// </summary>
        public static HttpClient GetAuth0HttpClient()
        {
            HttpClient returnValue = new HttpClient();
            returnValue.Timeout = new TimeSpan(0, 0, 30);
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            {
                returnValue.BaseAddress = new Uri("https://identity.example");
                returnValue.DefaultRequestHeaders.Accept.Clear();
                returnValue.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_mediatype));
                if (Globals.GetUserInfo(ClientApplication.RalneFen) != null &&
                    Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken != null &&
                    TokenValidator())
                {
                    returnValue.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// WebClient variant for Global.WebUrl. Its headers are cleared and then set on the
        /// instance: JSON as Content-Type, and the bearer token only when TokenValidator passes.
        /// </summary>
        public static WebClient GetWebClient(bool login = false)
        {
            WebClient returnValue = new WebClient();
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;

            {
                returnValue.BaseAddress = Global.WebUrl;
                returnValue.Headers.Clear();
                returnValue.Headers[HttpRequestHeader.ContentType] = _mediatype;
                if (Globals.GetUserInfo(ClientApplication.RalneFen) != null &&
                    Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken != null)
                {
                    if (TokenValidator(login))
                    {
                        returnValue.Headers[HttpRequestHeader.Authorization] = "Bearer " + Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <returns></returns>
        public static string GetAccessToken()
        {
            // An empty string is returned only when no UserInfo is stored; otherwise the stored
            // AccessToken comes back unchanged, with no expiry check.
            string returnValue = string.Empty;
            if (Globals.GetUserInfo(ClientApplication.RalneFen) != null)
            {
                returnValue = Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken;
            }
            return returnValue;
        }

        /// <summary>
        /// Check if the token is still valid
        /// </summary>
        /// <returns></returns>
        public static bool IsAccesTokenValid()
        {
            // An empty argument makes the overload below fall back to the stored token.
            return IsAccesTokenValid(string.Empty);
        }

        /// <summary>
        /// Check if the token is still valid
        /// </summary>
        /// <returns></returns>
        public static bool IsAccesTokenValid(string token)
        {
            // A passed-in token takes precedence; a null or empty one falls back to the stored
            // token, and with neither the result is false. The token is valid while the current
            // UTC time is at or before its ValidTo, and a string that is not a JWT makes ReadToken
            // throw.
            bool returnValue = false;
            var stringToken = string.IsNullOrEmpty(token) ? (Globals.GetUserInfo(ClientApplication.RalneFen) != null ? Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken : string.Empty) : token;
            if (string.IsNullOrEmpty(stringToken))
            {
                return returnValue;
            }
            JwtSecurityToken jwtToken = new JwtSecurityTokenHandler().ReadToken(stringToken) as JwtSecurityToken;
            if (DateTime.UtcNow <= jwtToken.ValidTo)
            {
                returnValue = true;
            }
            return returnValue;
        }


        /// <summary>
        /// Tokens the validator.
        /// </summary>
        /// <returns></returns>
        public static bool TokenValidator(bool login = false)
        {
            // Returns true when the stored token is unexpired, or when it had expired and
            // RefreshToken produced a different non-empty token. With no stored token, the result
            // is false and nothing changes. For example, a token with ValidTo 10:00 UTC checked at
            // 10:05 triggers a refresh; if the same string comes back, the user info is cleared
            // and false is returned.
            bool returnValue = false;
            // get payload
            if (Globals.GetUserInfo(ClientApplication.RalneFen) != null &&
                    !string.IsNullOrEmpty(Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken))
            {
                string oldToken = Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken;
                JwtSecurityToken jwtToken = new JwtSecurityTokenHandler().ReadToken(
                Globals.GetUserInfo(ClientApplication.RalneFen).AccessToken) as JwtSecurityToken;
                // Expired means strictly after ValidTo, so a token checked exactly at its expiry
                // still passes, as in IsAccesTokenValid.
                if (DateTime.UtcNow > jwtToken.ValidTo)
                {
                    //access token expired.. get new
                    RefreshToken();

                    var userInfo = Globals.GetUserInfo(ClientApplication.RalneFen);
                    string newToken = userInfo != null ? userInfo.AccessToken : string.Empty;
                    // After a failed refresh, an empty UserInfo replaces the stored one, so later
                    // client builds and IsUserLoggedIn-style checks see no token.
                    if (oldToken.Equals(newToken) || string.IsNullOrEmpty(newToken))
                    {
                        //Access token expired and still no valid token... Clear userinfo.. no access
                        Globals.SetUserInfo(ClientApplication.RalneFen, new Galritra.Client.Framework.Models.UserInfo());
                        Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Error, "TokenValidator: Token Invalid", "Cleared userinfo: oldToken equals newToken");

                    }
                    else
                    {
                        returnValue = true;
                    }

                }
                else
                {
                    returnValue = true;
                    // The verbose entry records both times, which helps to trace clock differences
                    // between client and token issuer.
                    Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Verbose, "TokenValidator: Token Valid", string.Format("Token still valid CurTime: {0} Valid to Time: {1}", DateTime.UtcNow, jwtToken.ValidTo));
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Refreshes the token.
        /// </summary>
        public static void RefreshToken()
        {
            // The current UserInfo is captured first because the manager call may replace it or
            // clear it to null.
            var curUserInfo = Globals.GetUserInfo(ClientApplication.RalneFen);
            // Asks the authentication manager to renew the user info. If it returns a UserInfo,
            // even with the same token, that result is kept as is.
            Global.GetAuthentication().GetUserInfo(ClientApplication.RalneFen, false, true, Global.RevitMainWindowHandle );
            // The earlier UserInfo is restored only when the refresh left nothing and there was
            // something before, and only if its token has not yet expired; so a failed refresh
            // does not log out a user whose token is still good.
            if (Globals.GetUserInfo(ClientApplication.RalneFen) == null && curUserInfo != null)
            {
                Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Error, "RefreshToken: UserInfo=null", "GetUserInfo for RalneFen; Login=false; Refresh=true\nUserInfo = null");
                // ReadToken throws if the earlier AccessToken is null or not a JWT.
                JwtSecurityToken jwtToken = new JwtSecurityTokenHandler().ReadToken(curUserInfo.AccessToken) as JwtSecurityToken;
                // The old token isn't expired.. Set the original token again.
                if (DateTime.UtcNow < jwtToken.ValidTo)
                {
                    Galritra.Client.Framework.Globals.SetUserInfo(ClientApplication.RalneFen, curUserInfo);
                    Logging.Logging.ForApp("RalneFen").LogText(Logging.LogEntryType.Information, "RefreshToken: Reset to Previous it was still valid", "SetUserInfo for RalneFen.\nUserInfo was reset with the previous (token) value.");
                }
            }
        }
    }
}
