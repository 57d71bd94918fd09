using System;
using System.IO;
using Autodesk.Revit.UI;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// The add-in's start the way the host runs it: manifest, OnStartup with the stand-in
    /// UIControlledApplication, the ribbon from the served menu, OnShutdown.
    /// </summary>
    public class StartupTests
    {
        [Fact]
        public void StartsWithTheRibbonOfTheServedMenuAndShutsDown()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);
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
            AddinHost host = StandIns.StartAddin($"http://127.0.0.1:{StandIns.FreePort()}/");
            Assert.DoesNotContain("Panel", host.DescribeRibbon());
            // the requests that failed were caught and logged, after this start's "CLAB started!" entry
            string log = File.ReadAllText(RalneFen.Logging.Log4NetWrapper.ForApp("RalneFen").LogFile);
            Assert.Contains("Error getting blobsettings", log.Substring(log.LastIndexOf("CLAB started!", StringComparison.Ordinal)));
            Assert.Equal(Result.Succeeded, host.Shutdown());
        }

        [Fact]
        public void ABrandFileInTheConfigurationFolderAddsTheBrandsPanel()
        {
            string brands = Path.Combine(RalneFen.General.InfoHelper.ReadConfigPath(), "Brands.clb");
            Directory.CreateDirectory(Path.GetDirectoryName(brands));
            File.WriteAllText(brands, "Dalrivik;Dalrivik");
            try
            {
                using (WebServiceServer server = StandIns.StartWebService())
                {
                    AddinHost host = StandIns.StartAddin(server.BaseUrl);
                    // the served menu of the brand, beside ContentLAB's own
                    Assert.Contains("  Panel \"Dalrivik\"\n    PushButton BTN_DalrivikPipeTypes", host.DescribeRibbon().Replace("\r\n", "\n"));
                    Assert.Equal(Result.Succeeded, host.Shutdown());
                }
            }
            finally
            {
                File.Delete(brands);
            }
        }
    }
}
