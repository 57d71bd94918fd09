using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// Search and placement together: an article of the IDX catalogue chosen on the search page ("IDX|id", which the
    /// client asks for as IDX~~id) comes back as the served family container, and Placement places it where the user clicks.
    /// </summary>
    [Collection("add-in")]
    public class IdxProductPlacementTests
    {
        [Fact]
        public void AnIdxProductChosenOnTheSearchPageIsPlacedFromItsServedContainer()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = FamilySelectorTests.StartWithBends(server);
                FormsDriver.WhenOpen("BrowserContainer", browser =>
                    ((ComponentBrowser.BrowserFunctions)browser.Controls.OfType<WebBrowser>().Single().ObjectForScripting).SetProduct("IDX|4f6e2c1a-0b7d-4c1e-9a35-5d2f1e7c8b90", "EC010101", "DN=110"));

                ContentSearch search = new ContentSearch(new Uri(server.BaseUrl + "ASearch/Index/"), "IDX", new[] { "PipeFitting" }, string.Empty, null);
                // the search window is kept for the next search, and under Mono it keeps this answer (OK) when next closed: other tests get a new one
                ContentGlobal.browserContainer = null;
                host.UIApplication.ActiveUIDocument.Selection.GivePoints(new XYZ(3, 4, 0));
                Result result = new Placement(host.UIApplication).PlaceFamilyContainer("IDX", string.Empty, search.FamilyContainer);

                Assert.Equal(Result.Succeeded, result);
                FamilyInstance placed = new FilteredElementCollector(host.Document).OfType<FamilyInstance>().Single(f => new XYZ(3, 4, 0).IsAlmostEqualTo(((LocationPoint)f.Location).Point));
                Assert.Equal("PP-HT bocht 45°", placed.Symbol.Name);
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }
    }
}
