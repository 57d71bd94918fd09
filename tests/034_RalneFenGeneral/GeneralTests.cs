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
using RalneFen.Tests._002;
using RalneFen.ViewModels;
using Xunit;

namespace RalneFen.Tests._034
{
    [Collection("WinForms")]
    public class GeneralTests
    {
        private const ClientApplication App = ClientApplication.RalneFen;

        private static PortalServer Start(Dictionary<string, Func<HttpListenerRequest, (int, string)>> routes)
        {
            var server = new PortalServer(routes);
            Global.WebUrl = server.BaseUrl;
            Global.AppUrl = server.BaseUrl;
            Global.Language = "en";
            Global.SetGalritraClientFrameWork();
            return server;
        }

        private static void StoreCredential(string user, string password)
        {
            new CredentialManagement.Credential(user, password, Globals.GetApplicationName(App), CredentialManagement.CredentialType.Generic).Save();
        }

        private static bool HasStoredCredential()
        {
            return new CredentialManagement.CredentialSet().Load().Any(c => c.Target == Globals.GetApplicationName(App));
        }

        [Fact]
        public void LoginSignsInReadsTheUserContextAndShowsTheLicenceRefusal()
        {
            var token = PortalServer.Jwt(DateTime.UtcNow.AddHours(1));
            var context = new ClientContextViewModel
            {
                User = new UserViewModel { Id = Guid.NewGuid(), Email = "user@example.test" },
                Products = new[]
                {
                    new ClientProductViewModel
                    {
                        Id = Guid.NewGuid(), MainFeatureId = 5, Name = "ContentLAB",
                        Features = new[] { new ClientFeatureViewModel { Id = Guid.NewGuid(), MenuItems = new[] { Guid.NewGuid() } } }
                    }
                }
            };
            var contextJson = JsonConvert.SerializeObject(context);
            var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user@example.test:secret"));
            var routes = new Dictionary<string, Func<HttpListenerRequest, (int, string)>>
            {
                ["Account/Login"] = r => r.Headers["Authorization"] == basic ? (200, "") : (401, ""),
                ["portal"] = r => (200, "{\"AccessToken\":\"" + token + "\"}"),
                ["api/licensing/getclientcontextviewmodel"] = r => r.Headers["Authorization"] == "Bearer " + token ? (200, contextJson) : (401, ""),
                ["api/licensing/checkoutlicense"] = r => (200, "[{\"ProductName\":\"ContentLAB\",\"ProductCoreId\":\"5\",\"IsLicensed\":false,\"Status\":\"No license available\"}]")
            };
            using (var server = Start(routes))
            {
                StoreCredential("user@example.test", "secret");
                bool loggedIn = true;

                var dialogs = Dialogs.Answer(DialogResult.OK, () => loggedIn = GalritraAuthentication.LoginUser());

                Assert.False(loggedIn);
                Assert.Equal("user@example.test", Global.GetUserEmail());
                Assert.Equal("No license available", Assert.Single(Global.LicensingResult).Status);
                Assert.Empty(Authentication.GetAssignedMenuItems());
                Assert.StartsWith("RalneFen - Authentication|", Assert.Single(dialogs));
            }
        }

        [Fact]
        public void LogoffSignsOutAtThePortalAndForgetsUserAndCredentials()
        {
            var routes = new Dictionary<string, Func<HttpListenerRequest, (int, string)>> { ["Account/Logout"] = r => (200, "") };
            using (var server = Start(routes))
            {
                Globals.SetUserInfo(App, new UserInfo { AccessToken = PortalServer.Jwt(DateTime.UtcNow.AddHours(1)) });
                Global.ClientContextViewModel = new ClientContextViewModel();
                StoreCredential("user@example.test", "secret");

                Assert.True(GalritraAuthentication.LogoffUser());

                Assert.Contains(server.Requests, r => r.Url.AbsolutePath == "/Account/Logout");
                Assert.Null(Global.ClientContextViewModel);
                Assert.False(GalritraAuthentication.IsAccesTokenValid());
                Assert.False(HasStoredCredential());
            }
        }

        [Fact]
        public void WebClientRefreshesAnExpiredTokenAndSendsItWithTheClientVersion()
        {
            var fresh = PortalServer.Jwt(DateTime.UtcNow.AddHours(1));
            var routes = new Dictionary<string, Func<HttpListenerRequest, (int, string)>>
            {
                ["portal"] = r => (200, "{\"AccessToken\":\"" + fresh + "\"}"),
                ["api/ping"] = r => (200, "{}")
            };
            using (var server = Start(routes))
            {
                Globals.SetUserInfo(App, new UserInfo { AccessToken = PortalServer.Jwt(DateTime.UtcNow.AddMinutes(-1)) });

                using (var client = GalritraAuthentication.GetWebHttpClient())
                {
                    Assert.True(client.GetAsync("api/ping").Result.IsSuccessStatusCode);
                }

                var request = server.Requests.Last();
                Assert.Equal("Bearer " + fresh, request.Headers["Authorization"]);
                Assert.Equal(InfoHelper.GetAssemblyVersion(), request.Headers["x-tm-clientver"]);
            }
        }

        [Fact]
        public void LocalizedStringFallsBackToTheNeutralTextAndUnknownKeysGiveEmpty()
        {
            Assert.Equal("RalneFen - Authentication", RalneFenResourceManager.GetResourceString("RalneFenAuthentication", "nl"));
            Assert.Equal("Unable to login", RalneFenResourceManager.GetResourceString("UnableToLogin", "en-GB"));
            Assert.Equal(string.Empty, RalneFenResourceManager.GetResourceString("NoSuchKey", "en"));
        }

        [Fact]
        public void RibbonImageComesFromTheResourcesElseTheUnknownIconOfItsSize()
        {
            Global.AddinFolder = Path.GetTempPath();
            using (var known = new Bitmap(new MemoryStream(ResourceHelper.GetResourceImageAsByteArray("Symbol_Help"))))
            using (var unknown = new Bitmap(new MemoryStream(ResourceHelper.GetResourceImageAsByteArray("NoSuchButton32"))))
            {
                Assert.Equal(16, known.Width);
                Assert.Equal(32, unknown.Width);
            }
        }
    }
}
