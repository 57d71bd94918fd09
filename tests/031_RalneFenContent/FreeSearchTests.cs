using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.R031
{
    /// <summary>
    /// Jobs A2/A12: the ribbon's free-search box opens the component browser on the search page with the typed
    /// query, and the family the page picks is loaded from the blob and placed.
    /// </summary>
    [Collection("RevitLayerGlobal")]
    public class FreeSearchTests
    {
        [Fact]
        public void EnterInTheSearchBoxOpensTheSearchPageWithTheQuery()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);
                TextBox searchBox = host.UIControlledApplication.GetRibbonPanels("Galritra RalneFen").SelectMany(panel => panel.GetItems()).OfType<TextBox>().Single(item => item.Name == "tbAzFreeSearch");

                Uri opened = null;
                FormsDriver.WhenOpen("ComponentBrowser", browser =>
                {
                    opened = ((IComponentBrowser)browser).browserUrl;
                    browser.Close();
                });
                searchBox.PressEnter(host.UIApplication, "ball 'valve'");

                Assert.StartsWith(server.BaseUrl + "ASearch/Index/", opened.AbsoluteUri);
                // the quote characters the search service can't take become spaces
                Assert.EndsWith("|QRY$eq$ball  valve $T", Uri.UnescapeDataString(opened.Query));
                Assert.Equal(Result.Succeeded, host.Shutdown());
            }
        }

        [Fact]
        public void TheFamilyPickedOnTheSearchPageIsPlaced()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);
                TextBox searchBox = host.UIControlledApplication.GetRibbonPanels("Galritra RalneFen").SelectMany(panel => panel.GetItems()).OfType<TextBox>().Single(item => item.Name == "tbAzFreeSearch");
                FormsDriver.WhenOpen("ComponentBrowser", browser =>
                    ((ComponentBrowser.BrowserFunctions)browser.Controls.OfType<System.Windows.Forms.WebBrowser>().Single().ObjectForScripting).SetElementUrls("2022/NEN/families/52_Bocht_PP-HT.rfa"));
                // the user clicks where the instance goes
                host.UIApplication.ActiveUIDocument.Selection.GivePoints(new XYZ(10, 5, 0));

                searchBox.PressEnter(host.UIApplication, "bocht");

                FamilyInstance placed = new FilteredElementCollector(host.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
                Assert.Equal("52_Bocht_PP-HT", placed.Symbol.Family.Name);
                Assert.True(((LocationPoint)placed.Location).Point.IsAlmostEqualTo(new XYZ(10, 5, 0)));
                Assert.Equal(Result.Succeeded, host.Shutdown());
            }
        }
    }
}
