/*
 * Tests tenant switching through RibbonHelper.SetDatabase for a logged-in user. Every request the
 * web server receives is recorded, so the tests can tell whether the licence was released and the
 * user was saved. An id the user has no tenant for leaves the context as it was, a known id
 * reloads it, and with no user the switch does nothing.
 */
using System.Collections.Generic;
using Galritra.Client.Framework;
using RalneFen.General;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using RalneFen.Tests.GalritraClientFramework;
using RalneFen.UI;
using Xunit;

namespace RalneFen.Tests.RalneFenUI
{
    /// <summary>
    /// Tenant switch against the web stand-in, after the add-in started with the host's --web-url configuration:
    /// RibbonHelper.SetDatabase releases the licence, saves the user's new tenant at the portal, reloads the user context
    /// and checks a licence out again (refused).
    /// </summary>
    [Collection("WinForms")]
    public class TenantSwitchTests
    {
        /// <summary>
        /// The id of the second office tenant, which the user can switch to, unlike the …0f id used
        /// as an unknown one.
        /// </summary>
        private const string Office2 = "c0000000-0000-0000-0000-000000000002";

        /// <summary>The add-in started on the web stand-in, with a stored credential and the user's context loaded.</summary>
        private static AddinHost StartLoggedIn(WebServiceServer server)
        {
            // The order matters here. User info is cleared and a credential stored before the
            // login check, and the context is loaded only after it passes.
            AddinHost host = StandIns.StartAddin(server.BaseUrl);
            Globals.SetUserInfo(ClientApplication.RalneFen, null);
            WebStandIn.StoreCredential(ClientApplication.RalneFen);
            Assert.True(GalritraAuthentication.IsUserLoggedIn());
            Global.ClientContextViewModel = GalritraAuthentication.GetUserContext();
            return host;
        }

        [Fact]
        public void SwitchingTenantSavesItAtThePortalAndReloadsTheContextButAnUnknownOneIsIgnored()
        {
            var requests = new List<string>();
            // Requests arrive on the server's threads, hence the lock around the shared list.
            using (var server = WebStandIn.Start(s => { lock (requests) requests.Add(s); }))
            {
                AddinHost host = StartLoggedIn(server);

                // An unknown tenant id changes nothing: the tenant stays, and no licence release
                // is sent.
                RibbonHelper.SetDatabase("c0000000-0000-0000-0000-00000000000f", false);
                Assert.Equal("Galritra Demo", Global.ClientContextViewModel.Tenant.Name);
                Assert.DoesNotContain(requests, r => r.StartsWith("GET /api/licensing/releaselicense"));

                RibbonHelper.SetDatabase(Office2, false);

                Assert.Equal("Galritra Office 2", Global.ClientContextViewModel.Tenant.Name);
                Assert.Equal("RalneFen", Assert.Single(Global.ClientContextViewModel.Products).Name);
                Assert.Contains(requests, r => r.StartsWith("GET /api/licensing/releaselicense"));
                // Each recorded entry ends with the status after an arrow, so this shows the
                // portal accepted the user update.
                Assert.Contains("PUT /api/user -> 200", requests);
                // The new licence checkout is refused, which leaves the licensing result empty.
                Assert.Empty(Global.LicensingResult);
                host.Shutdown();
            }
        }

        [Fact]
        public void SwitchingTenantWithoutAUserKeepsTheTenantAndItsLicence()
        {
            var requests = new List<string>();
            using (var server = WebStandIn.Start(s => { lock (requests) requests.Add(s); }))
            {
                AddinHost host = StartLoggedIn(server);
                // Without a user, SetDatabase must neither release the licence nor change the
                // tenant.
                Global.ClientContextViewModel.User = null;

                RibbonHelper.SetDatabase(Office2, false);

                Assert.Equal("Galritra Demo", Global.ClientContextViewModel.Tenant.Name);
                Assert.DoesNotContain(requests, r => r.StartsWith("GET /api/licensing/releaselicense"));
                host.Shutdown();
            }
        }
    }
}
