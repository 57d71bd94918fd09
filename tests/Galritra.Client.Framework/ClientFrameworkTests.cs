/*
 * Checks the client framework for the Modules application against a local web server that each
 * test starts with WebStandIn.Start and disposes at the end. The server-backed tests first point
 * Globals at the server's base URL. Some then place a token or stored credential before calling
 * the authentication, update or file managers. The registry test writes under the current user's
 * hive and deletes its own key afterwards. The last test feeds hand-built HttpResponseMessages to
 * the HTTP manager and needs no server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galritra.Client.Framework;
using Galritra.Client.Framework.Models;
using Xunit;

namespace RalneFen.Tests.GalritraClientFramework
{
    /// <summary>
    /// xUnit runs every class in the "WinForms" collection one after another; this matters because
    /// the tests change process-wide Globals state and Dialogs polls Application.OpenForms.
    /// </summary>
    [Collection("WinForms")]
    public class ClientFrameworkTests
    {
        /// <summary>
        /// Globals keeps its base URL and user info per application, so every test sets and reads
        /// them under this one key.
        /// </summary>
        private const ClientApplication App = ClientApplication.Modules;

        [Fact]
        public void ExpiredTokenIsRefreshedFromThePortalBeforeTheClientUsesIt()
        {
            using (var server = WebStandIn.Start())
            {
                Globals.SetBaseUrl(App, server.BaseUrl);
                WebStandIn.StoreCredential(App);
                // A token that expired five minutes ago forces UserLoggedIn to renew it through
                // the portal instead of accepting it.
                var expired = WebStandIn.Jwt(DateTime.UtcNow.AddMinutes(-5));
                Globals.SetUserInfo(App, new UserInfo { AccessToken = expired });
                var authentication = Globals.GetAuthenticationManager();

                // The stored credential from StoreCredential carries the default password, so the
                // portal login behind the renewal succeeds.
                Assert.True(authentication.UserLoggedIn(App, false));

                // The renewed token must replace the stored one and become the bearer parameter of
                // the HttpClient that GetHttpClient hands out.
                var fresh = Globals.GetUserInfo(App).AccessToken;
                Assert.NotEqual(expired, fresh);
                Assert.Equal(fresh, authentication.GetHttpClient(App).DefaultRequestHeaders.Authorization.Parameter);
                // the stand-in accepts the token it issued
                Assert.Equal(HttpStatusCode.OK, authentication.GetHttpClient(App).GetAsync(server.BaseUrl + "api/licensing/getclientcontextviewmodel/V=1/").Result.StatusCode);
            }
        }

        [Fact]
        public void ExpiredTokenThePortalWillNotRefreshLeavesNoUser()
        {
            using (var server = WebStandIn.Start())
            {
                Globals.SetBaseUrl(App, server.BaseUrl);
                // With the password "wrong" the portal refuses the login, so the expired token
                // cannot be renewed.
                WebStandIn.StoreCredential(App, "wrong");
                Globals.SetUserInfo(App, new UserInfo { AccessToken = WebStandIn.Jwt(DateTime.UtcNow.AddMinutes(-5)) });

                Assert.False(Globals.GetAuthenticationManager().UserLoggedIn(App, false));
                // A failed renewal also clears the stored user info, not only the login result.
                Assert.Null(Globals.GetUserInfo(App));
            }
        }

        [Fact]
        public void UpdateCheckAsksTheUserAboutTheOfferedUpdateButNotAboutASuppressedFix()
        {
            var requests = new List<string>();
            // The log callback can run on server threads, so additions to the shared list are
            // locked.
            using (var server = WebStandIn.Start(s => { lock (requests) requests.Add(s); }))
            {
                Globals.SetBaseUrl(App, server.BaseUrl);
                // This token stays valid for an hour, so the update checks need no renewal.
                Globals.SetUserInfo(App, new UserInfo { AccessToken = WebStandIn.Jwt(DateTime.UtcNow.AddHours(1)) });

                // the stand-in serves Modules 1.2.3.5
                var dialogs = Dialogs.Answer(DialogResult.No, () => Globals.GetUpdateManager().CheckForUpdate(App, "1.1.0.0", false));

                // Dialogs.Answer reports each dialog as its caption followed by its control texts,
                // all joined with "|".
                var dialog = Assert.Single(dialogs);
                Assert.StartsWith("Modules - Update|", dialog);
                Assert.Contains("A minor update is available.", dialog);

                Assert.Empty(Dialogs.Answer(DialogResult.No, () => Globals.GetUpdateManager().CheckForUpdate(App, "1.2.3.4", true)));
                // Both checks reached /api/Update with status 200, so the missing second dialog is
                // not explained by a skipped request.
                Assert.Equal(2, requests.Count(r => r == "GET /api/Update -> 200"));
            }
        }

        [Fact]
        public void FilesDownloadInParallelAndFailuresAreReported()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var server = WebStandIn.Start())
            {
                // Two URLs exist on the server and the third does not, so one failure is expected
                // next to two downloads.
                var result = Globals.GetFileManager().DownloadFiles(new List<string> { server.BaseUrl + "setups/ContentLab/ContentLAB_Dalrivik.ver", server.BaseUrl + "blob/store/ContentStore.ver", server.BaseUrl + "setups/missing.ver" }, folder);

                // The names are sorted before comparing because parallel downloads finish in no
                // fixed order.
                Assert.Equal(new[] { "ContentLAB_Dalrivik.ver", "ContentStore.ver" }, result.DownloadedFiles.Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal("missing.ver", Path.GetFileName(Assert.Single(result.FailedFiles)));
                // The downloaded file's content must match the server's data file byte for byte as
                // text.
                Assert.Equal(File.ReadAllText(Path.Combine(server.DataFolder, "blob", "store", "ContentStore.ver")), File.ReadAllText(Path.Combine(folder, "ContentStore.ver")));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TwoUrlsWithTheSameFileNameDownloadOneFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var server = WebStandIn.Start())
            {
                var url = server.BaseUrl + "blob/store/ContentStore.ver";
                // The same URL twice targets one file name, which must yield a single download and
                // no failure.
                var result = Globals.GetFileManager().DownloadFiles(new List<string> { url, url }, folder);

                Assert.Equal("ContentStore.ver", Path.GetFileName(Assert.Single(result.DownloadedFiles)));
                Assert.Empty(result.FailedFiles);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DownloadingNoFilesCompletesWithAnEmptyResult()
        {
            // The call runs on a task with a 30-second wait, so a hang on an empty list fails the
            // test instead of blocking the run.
            var download = Task.Run(() => Globals.GetFileManager().DownloadFiles(new List<string>(), Path.GetTempPath()));

            Assert.True(download.Wait(TimeSpan.FromSeconds(30)));
            Assert.Empty(download.Result.DownloadedFiles);
            Assert.Empty(download.Result.FailedFiles);
        }

        [Fact]
        public void RegistryItemsAreWrittenAndReadBackKeepingExistingValuesUnlessOverwritten()
        {
            var registry = Globals.GetRegistryManager();
            var basePath = @"Software\Galritra Group\Tests";
            // A fresh subkey per run keeps values from earlier runs out of the assertions.
            var subKey = Guid.NewGuid().ToString("N");

            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Level", Value = "1" });
            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Level", Value = "2" });
            // The second save had no overwrite flag, so the first value "1" is kept.
            Assert.Equal("1", registry.GetItem(basePath, subKey, "Level").Value);

            // The overwrite flag true replaces "1" with "3".
            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Level", Value = "3" }, true);
            registry.SaveItem(new RegistryItem { BasePath = basePath, SubKey = subKey, Name = "Mode", Value = "x" });
            Assert.Equal(new[] { "Level=3", "Mode=x" }, registry.GetItems(basePath, subKey).Select(i => i.Name + "=" + i.Value).OrderBy(s => s));

            registry.DeleteItem(basePath, subKey, "Mode");
            // Reading a deleted value yields an empty string rather than null.
            Assert.Equal("", registry.GetItem(basePath, subKey, "Mode").Value);
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(basePath + "\\" + subKey);
        }

        [Fact]
        public void RestEnvelopeIsUnwrappedAndAFailedStatusRaisesTheLocalizedError()
        {
            var http = Globals.GetHttpManager();
            // HandleHttpResponse receives this monitored execution block together with the
            // response.
            var block = Globals.GetLoggingManager().GetExecutionContext().MonitorMethod<ClientFrameworkTests>("Envelope");
            // The payload is wrapped as ApiResultData.Data; UpdateType 2 must come out as
            // UpdateType.Fix.
            var ok = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent("{\"ApiResultData\":{\"Data\":{\"UpdateType\":2,\"Url\":\"http://127.0.0.1/fix.msi\"}}}")
            };

            var result = http.HandleHttpResponse<UpdateResult>(App, block, ok, true);

            Assert.Equal(UpdateType.Fix, result.UpdateType);
            Assert.Equal("http://127.0.0.1/fix.msi", result.Url);
            // A BadGateway status raises HttpRequestException with a readable message instead of
            // returning a result.
            var error = Assert.Throws<HttpRequestException>(() => http.HandleHttpResponse<UpdateResult>(App, block, new HttpResponseMessage(HttpStatusCode.BadGateway), true));
            Assert.Equal("The server did not answer the request.", error.Message);
        }
    }
}
