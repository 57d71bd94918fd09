using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Autodesk.Revit.UI;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.R031
{
    /// <summary>
    /// The add-in's start (job A1) the way the host runs it: manifest, OnStartup with the stand-in
    /// UIControlledApplication, the ribbon from the served menu, OnShutdown.
    /// </summary>
    public class StartupTests
    {
        private static readonly string Manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RalneFen.Content.addin");

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // the web stand-in's data folder, copied beside the tests with the WebService project
        private static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        [Fact]
        public void StartsWithTheRibbonOfTheServedMenuAndShutsDown()
        {
            using (WebServiceServer server = new WebServiceServer(FreePort(), DataFolder))
            {
                server.Start();
                AddinHost.WriteAddinConfiguration(server.BaseUrl);
                AddinHost.PrepareRevitProfile();
                AddinHost host = new AddinHost(Manifest);

                Assert.Equal(Result.Succeeded, host.Startup());
                string ribbon = host.DescribeRibbon();
                Assert.Contains("Tab \"Galritra RalneFen\"", ribbon);
                Assert.Contains("-> RalneFen.Content.PlaceContainersForFamily (RalneFen.Content.dll)", ribbon);
                Assert.Contains("TextBox tbAzFreeSearch \"Search content\" -> Enter handler wired", ribbon);
                // the served menu keeps only the buttons whose version range holds 2022
                Assert.DoesNotContain("BTN_CreatePipeTypeLegacy", ribbon);
                Assert.Equal(Result.Succeeded, host.Shutdown());
            }
        }

        [Fact]
        public void WithoutTheWebServiceStartupSucceedsWithoutMenuAndLogsTheFailedCalls()
        {
            AddinHost.WriteAddinConfiguration($"http://127.0.0.1:{FreePort()}/");
            AddinHost.PrepareRevitProfile();
            AddinHost host = new AddinHost(Manifest);

            Assert.Equal(Result.Succeeded, host.Startup());
            Assert.DoesNotContain("Panel", host.DescribeRibbon());
            // the requests that failed were caught and logged, after this start's "CLAB started!" entry
            string log = File.ReadAllText(RalneFen.Logging.Log4NetWrapper.ForApp("RalneFen").LogFile);
            Assert.Contains("Error getting blobsettings", log.Substring(log.LastIndexOf("CLAB started!", StringComparison.Ordinal)));
            Assert.Equal(Result.Succeeded, host.Shutdown());
        }
    }
}
