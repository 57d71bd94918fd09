/*
 * Tests login, logoff, the authenticated web clients, localized strings and ribbon images against
 * a local web service. Start launches that service and points the global web and app URLs at it,
 * with language en. Login and token handling use stored user info and a stored Windows credential
 * whose target is the application's name. Dialogs shown during login are answered and their texts
 * collected. All the tests change static globals, and the WinForms collection keeps them from
 * running in parallel with other tests in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Galritra.Client.Framework;
using Galritra.Client.Framework.Models;
using Newtonsoft.Json;
using RalneFen.General;
using RalneFen.General.Resources;
using RalneFen.General.Security;
using RalneFen.Stubs.WebService;
using RalneFen.Tests.GalritraClientFramework;
using RalneFen.ViewModels;
using Xunit;

namespace RalneFen.Tests.RalneFenGeneral
{
    [Collection("WinForms")]
    public class GeneralTests
    {
        private const ClientApplication App = ClientApplication.RalneFen;

        /// <summary>
        /// When log is given, it receives one line per request, such as "GET /Account/Logout -&gt;
        /// 200". The client framework is configured last, after the URLs and language are set.
        /// </summary>
        private static WebServiceServer Start(Action<string> log = null)
        {
            var server = WebStandIn.Start(log);
            Global.WebUrl = server.BaseUrl;
            Global.AppUrl = server.BaseUrl;
            Global.Language = "en";
            Global.SetGalritraClientFrameWork();
            return server;
        }

        private static bool HasStoredCredential()
        {
            // Loads every stored credential and looks for one whose target is the application's
            // name.
            return new CredentialManagement.CredentialSet().Load().Any(c => c.Target == Globals.GetApplicationName(App));
        }

        [Fact]
        public void LoginSignsInReadsTheUserContextAndShowsTheLicenceRefusal()
        {
            using (var server = Start())
            {
                // Login starts with no user info but with a stored credential.
                Globals.SetUserInfo(App, null);
                WebStandIn.StoreCredential(App);
                bool loggedIn = true;

                // Runs the login while answering each dialog with OK, and returns what each dialog
                // displayed; here that is one entry that starts with the caption and a '|'.
                var dialogs = Dialogs.Answer(DialogResult.OK, () => loggedIn = GalritraAuthentication.LoginUser());

                // LoginUser returns false, yet it has already stored the user's e-mail, tenant and
                // single product from the user context.
                Assert.False(loggedIn);
                Assert.Equal(WebStandIn.User, Global.GetUserEmail());
                Assert.Equal("Galritra Demo", Global.ClientContextViewModel.Tenant.Name);
                Assert.Equal("ContentLAB", Assert.Single(Global.ClientContextViewModel.Products).Name);
                // the licence server refuses: no licence, no licensed menu items, the "no product" message
                Assert.Empty(Global.LicensingResult);
                Assert.Empty(Authentication.GetAssignedMenuItems());
                // (Mono draws a message box's text: no control of the dialog holds it)
                Assert.StartsWith("RalneFen - Authentication - No license|", Assert.Single(dialogs));
            }
        }

        [Fact]
        public void LogoffSignsOutAtThePortalAndForgetsUserAndCredentials()
        {
            // The list is filled from the server's thread while the test reads it, hence the lock.
            var requests = new List<string>();
            using (var server = Start(s => { lock (requests) requests.Add(s); }))
            {
                // A token valid for an hour, so the logoff starts from a signed-in state.
                Globals.SetUserInfo(App, new UserInfo { AccessToken = WebStandIn.Jwt(DateTime.UtcNow.AddHours(1)) });
                Global.ClientContextViewModel = new ClientContextViewModel();
                WebStandIn.StoreCredential(App);

                Assert.True(GalritraAuthentication.LogoffUser());

                Assert.Contains("GET /Account/Logout -> 200", requests);
                Assert.Null(Global.ClientContextViewModel);
                Assert.False(GalritraAuthentication.IsAccesTokenValid());
                Assert.False(HasStoredCredential());
            }
        }

        [Fact]
        public void WebClientRefreshesAnExpiredTokenAndSendsItWithTheClientVersion()
        {
            using (var server = Start())
            {
                WebStandIn.StoreCredential(App);
                // Expired a minute ago; the Authorization header differs from it, showing that
                // GetWebHttpClient replaced it.
                var expired = WebStandIn.Jwt(DateTime.UtcNow.AddMinutes(-1));
                Globals.SetUserInfo(App, new UserInfo { AccessToken = expired });

                using (var client = GalritraAuthentication.GetWebHttpClient())
                {
                    Assert.NotEqual(expired, client.DefaultRequestHeaders.Authorization.Parameter);
                    // The x-tm-clientver header holds exactly one value, the assembly version.
                    Assert.Equal(InfoHelper.GetAssemblyVersion(), client.DefaultRequestHeaders.GetValues("x-tm-clientver").Single());
                    // the stand-in answers the user context for the refreshed token
                    var context = JsonConvert.DeserializeObject<ClientContextViewModel>(client.GetStringAsync("api/licensing/getclientcontextviewmodel/V=1/").Result);
                    Assert.Equal(WebStandIn.User, context.User.Email);
                }
            }
        }

        [Fact]
        public void WebClientSendsTheUsersTokenAsBearerAuthorization()
        {
            using (var server = Start())
            {
                Globals.SetUserInfo(App, new UserInfo { AccessToken = WebStandIn.Jwt(DateTime.UtcNow.AddHours(1)) });

                using (var client = GalritraAuthentication.GetWebClient())
                {
                    var context = JsonConvert.DeserializeObject<ClientContextViewModel>(client.DownloadString("api/licensing/getclientcontextviewmodel/V=1/"));
                    Assert.Equal(WebStandIn.User, context.User.Email);
                }
            }
        }

        [Fact]
        public void LocalizedStringFallsBackToTheNeutralTextAndUnknownKeysGiveEmpty()
        {
            // The nl and en-GB lookups return these English texts, and an unknown key returns
            // string.Empty rather than null or an exception.
            Assert.Equal("RalneFen - Authentication", RalneFenResourceManager.GetResourceString("RalneFenAuthentication", "nl"));
            Assert.Equal("Unable to login", RalneFenResourceManager.GetResourceString("UnableToLogin", "en-GB"));
            Assert.Equal(string.Empty, RalneFenResourceManager.GetResourceString("NoSuchKey", "en"));
        }

        [Fact]
        public void RibbonImageComesFromTheResourcesElseTheUnknownIconOfItsSize()
        {
            // AddinFolder is pointed at the temp folder before any image is loaded.
            Global.AddinFolder = Path.GetTempPath();
            // A known name gives its own image, 16 pixels wide. An unknown name gives an icon 32
            // pixels wide, matching the 32 that ends "NoSuchButton32".
            using (var known = new Bitmap(new MemoryStream(ResourceHelper.GetResourceImageAsByteArray("Symbol_Help"))))
            using (var unknown = new Bitmap(new MemoryStream(ResourceHelper.GetResourceImageAsByteArray("NoSuchButton32"))))
            {
                Assert.Equal(16, known.Width);
                Assert.Equal(32, unknown.Width);
            }
        }
    }
}
