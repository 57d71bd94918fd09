/*
 * Starts the add-in against a local web service and checks what Updater records and returns.
 * OnlineVersion is static, so each test clears it before starting. The first test writes a brand
 * file into the config folder, reads the version served at start-up, and calls CheckForUpdate with
 * the server up and then stopped. The second test sets a message level in the registry and calls
 * the check with the server already stopped.
 */
using System;
using System.IO;
using Autodesk.Revit.UI;
using RalneFen.General;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using RalneFen.UI;
using Xunit;

namespace RalneFen.Tests.RalneFenUI
{
    /// <summary>
    /// The update check: with a brand file the start asks the setups container (Config\Web SetupsURL,
    /// here the web stand-in) for the brand's version; a newer one is a pending update, an unreachable one is not.
    /// </summary>
    public class UpdaterTests
    {
        [Fact]
        public void TheStartReadsTheBrandsVersionFromTheStandIn()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                string brands = Path.Combine(InfoHelper.ReadConfigPath(), "Brands.clb");
                Directory.CreateDirectory(Path.GetDirectoryName(brands));
                // The brand file holds two names separated by a semicolon; its presence is what
                // makes the start-up ask for the brand's version.
                File.WriteAllText(brands, "Dalrivik;Dalrivik");
                try
                {
                    // OnlineVersion keeps its value across tests, so it is cleared to prove that
                    // this start filled it in.
                    Updater.OnlineVersion = null;
                    AddinHost host = StandIns.StartAddin(server.BaseUrl);
                    Assert.Equal(new Version("1.0.0.0"), Updater.OnlineVersion);
                    Assert.False(Updater.CheckForUpdate(host.UIControlledApplication, "ContentLAB", "Dalrivik", true));
                    host.Shutdown();

                    server.Stop();
                    // With the server stopped, the same call returns true, so the result turns on
                    // whether the container can be reached.
                    Assert.True(Updater.CheckForUpdate(host.UIControlledApplication, "ContentLAB", "Dalrivik", true));
                }
                finally
                {
                    // The brand file is removed even when an assertion fails, since its presence
                    // changes what every later start does.
                    File.Delete(brands);
                }
            }
        }

        [Fact]
        public void ACheckTheUserAsksForThatCannotReachTheContainerEndsWithoutAMessage()
        {
            string messages = RalneFen.WinRegistry.DalrivikRegistry.BaseKey + @"\Config\Messages";
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);
                host.Shutdown();
                server.Stop();
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(messages))
                {
                    // MessageLevel is written under Config\Messages for this test only and deleted
                    // in the finally block, so later tests see no change.
                    key.SetValue("MessageLevel", "2");
                }
                try
                {
                    Updater.OnlineVersion = null;
                    Assert.True(Updater.CheckForUpdate(host.UIControlledApplication, "ContentLAB", "Dalrivik", false));
                }
                finally
                {
                    using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(messages))
                    {
                        key.DeleteValue("MessageLevel", false);
                    }
                }
            }
        }
    }
}
