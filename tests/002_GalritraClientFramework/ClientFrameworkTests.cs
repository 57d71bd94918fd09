using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;
using Galritra.Client.Framework;
using Galritra.Client.Framework.Models;
using Xunit;

namespace RalneFen.Tests._002
{
    [Collection("WinForms")]
    public class ClientFrameworkTests
    {
        private const ClientApplication App = ClientApplication.Modules;

        [Fact]
        public void ExpiredTokenIsRefreshedFromThePortalBeforeTheClientUsesIt()
        {
            var fresh = PortalServer.Jwt(DateTime.UtcNow.AddHours(1));
            var routes = new Dictionary<string, Func<HttpListenerRequest, (int, string)>>
            {
                ["portal"] = r => (200, "{\"AccessToken\":\"" + fresh + "\"}")
            };
            using (var server = new PortalServer(routes))
            {
                Globals.SetBaseUrl(App, server.BaseUrl);
                Globals.SetUserInfo(App, new UserInfo { AccessToken = PortalServer.Jwt(DateTime.UtcNow.AddMinutes(-5)) });
                var authentication = Globals.GetAuthenticationManager();

                Assert.True(authentication.UserLoggedIn(App, false));

                Assert.Equal(fresh, Globals.GetUserInfo(App).AccessToken);
                Assert.Equal(fresh, authentication.GetHttpClient(App).DefaultRequestHeaders.Authorization.Parameter);
            }
        }

        [Fact]
        public void UpdateCheckAsksTheUserAboutTheOfferedUpdateButNotAboutASuppressedFix()
        {
            var offered = UpdateType.Minor;
            var routes = new Dictionary<string, Func<HttpListenerRequest, (int, string)>>
            {
                ["api/Update"] = r => (200, "{\"ApiResultData\":{\"UpdateType\":" + (int)offered + ",\"Url\":\"http://127.0.0.1/none.msi\",\"ReleaseNotesUrl\":\"\"}}")
            };
            using (var server = new PortalServer(routes))
            {
                Globals.SetBaseUrl(App, server.BaseUrl);
                Globals.SetUserInfo(App, new UserInfo { AccessToken = PortalServer.Jwt(DateTime.UtcNow.AddHours(1)) });

                var dialogs = Dialogs.Answer(DialogResult.No, () => Globals.GetUpdateManager().CheckForUpdate(App, "1.2.3.4", false));

                var request = server.Requests.Single();
                Assert.Equal("?software=Modules&version=1.2.3.4", request.Url.Query);
                var dialog = Assert.Single(dialogs);
                Assert.StartsWith("Modules - Update|", dialog);
                Assert.Contains("A minor update is available.", dialog);

                offered = UpdateType.Fix;
                Assert.Empty(Dialogs.Answer(DialogResult.No, () => Globals.GetUpdateManager().CheckForUpdate(App, "1.2.3.4", true)));
                Assert.Equal(2, server.Requests.Count);
            }
        }

        [Fact]
        public void FilesDownloadInParallelAndFailuresAreReported()
        {
            var routes = new Dictionary<string, Func<HttpListenerRequest, (int, string)>>
            {
                ["files/a.txt"] = r => (200, "alpha"),
                ["files/b.txt"] = r => (200, "beta")
            };
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var server = new PortalServer(routes))
            {
                var result = Globals.GetFileManager().DownloadFiles(new List<string> { server.BaseUrl + "files/a.txt", server.BaseUrl + "files/b.txt", server.BaseUrl + "files/missing.txt" }, folder);

                Assert.Equal(new[] { "a.txt", "b.txt" }, result.DownloadedFiles.Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal("missing.txt", Path.GetFileName(Assert.Single(result.FailedFiles)));
                Assert.Equal("beta", File.ReadAllText(Path.Combine(folder, "b.txt")));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void RegistryItemsAreWrittenAndReadBackKeepingExistingValuesUnlessOverwritten()
        {
            var registry = Globals.GetRegistryManager();
            var basePath = @"Software\Galritra Group\Tests";
            var subKey = Guid.NewGuid().ToString("N");

            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Level", Value = "1" });
            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Level", Value = "2" });
            Assert.Equal("1", registry.GetItem(basePath, subKey, "Level").Value);

            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Level", Value = "3" }, true);
            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Mode", Value = "x" });
            Assert.Equal(new[] { "Level=3", "Mode=x" }, registry.GetItems(basePath, subKey).Select(i => i.Name + "=" + i.Value).OrderBy(s => s));

            registry.DeleteItem(basePath, subKey, "Mode");
            Assert.Equal("", registry.GetItem(basePath, subKey, "Mode").Value);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(basePath + "\\" + subKey);
        }

        [Fact]
        public void RestEnvelopeIsUnwrappedAndAFailedStatusRaisesTheLocalizedError()
        {
            var http = Globals.GetHttpManager();
            var block = Globals.GetLoggingManager().GetExecutionContext().MonitorMethod<ClientFrameworkTests>("Envelope");
            var ok = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent("{\"ApiResultData\":{\"Data\":{\"UpdateType\":2,\"Url\":\"http://127.0.0.1/fix.msi\"}}}")
            };

            var result = http.HandleHttpResponse<UpdateResult>(App, block, ok, true);

            Assert.Equal(UpdateType.Fix, result.UpdateType);
            Assert.Equal("http://127.0.0.1/fix.msi", result.Url);
            var error = Assert.Throws<HttpRequestException>(() => http.HandleHttpResponse<UpdateResult>(App, block, new HttpResponseMessage(HttpStatusCode.BadGateway), true));
            Assert.Equal("The server did not answer the request.", error.Message);
        }
    }
}
