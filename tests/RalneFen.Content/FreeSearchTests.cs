using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// The ribbon's free-search box opens the component browser on the search page with the typed
    /// query, and the family the page picks (of one with a type catalogue, the types the user chooses) is loaded from
    /// the blob and placed.
    /// </summary>
    [Collection("RevitLayerGlobal")]
    public class FreeSearchTests
    {
        private static TextBox SearchBox(AddinHost host) =>
            host.UIControlledApplication.GetRibbonPanels("Galritra RalneFen").SelectMany(panel => panel.GetItems()).OfType<TextBox>().Single(item => item.Name == "tbAzFreeSearch");

        /// <summary>The search page, when the component browser opens, picks the element at the blob path.</summary>
        private static void PickOnSearchPage(string path) => FormsDriver.WhenOpen("ComponentBrowser", browser =>
            ((ComponentBrowser.BrowserFunctions)browser.Controls.OfType<System.Windows.Forms.WebBrowser>().Single().ObjectForScripting).SetElementUrls(path));

        [Fact]
        public void EnterInTheSearchBoxOpensTheSearchPageWithTheQuery()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);
                TextBox searchBox = SearchBox(host);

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
                TextBox searchBox = SearchBox(host);
                // the download folder may still hold the type catalogue of the same-named family another test loaded
                File.Delete(Path.Combine(RalneFen.General.Global.tempPath, "52_Bocht_PP-HT.txt"));
                PickOnSearchPage("2022/NEN/families/52_Bocht_PP-HT.rfa");
                // the user clicks where the instance goes
                host.UIApplication.ActiveUIDocument.Selection.GivePoints(new XYZ(10, 5, 0));

                searchBox.PressEnter(host.UIApplication, "bocht");

                FamilyInstance placed = new FilteredElementCollector(host.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
                Assert.Equal("52_Bocht_PP-HT", placed.Symbol.Family.Name);
                Assert.True(((LocationPoint)placed.Location).Point.IsAlmostEqualTo(new XYZ(10, 5, 0)));
                Assert.Equal(Result.Succeeded, host.Shutdown());
            }
        }

        [Fact]
        public void TheTypesChosenFromTheTypeCatalogueOfTheFamilyPickedAreLoadedAndPlaced()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);
                TextBox searchBox = SearchBox(host);
                // the page picks the family with the served type catalogue beside it
                PickOnSearchPage("2022/en/NEN/families/52_Bocht_PP-HT.rfa");
                string[] offered = null;
                FormsDriver.WhenOpen("FamilyTypes2Add", picker =>
                {
                    System.Windows.Forms.CheckedListBox types = ((RalneFen.RevitLayer.FamilyTypes2Add)picker).ucFamilyTypes.Controls.OfType<System.Windows.Forms.CheckedListBox>().Single();
                    offered = types.Items.Cast<string>().ToArray();
                    types.SetItemChecked(0, true);
                    types.SetItemChecked(2, true);
                    picker.AcceptButton.PerformClick();
                });
                host.UIApplication.ActiveUIDocument.Selection.GivePoints(new XYZ(10, 5, 0));

                searchBox.PressEnter(host.UIApplication, "bocht");

                Assert.Equal(new[] { "PP-HT bocht 45 DN110", "PP-HT bocht 45 DN125", "PP-HT bocht 45 DN160" }, offered);
                // of the types offered, the two chosen are in the document
                Assert.Equal(new[] { "PP-HT bocht 45 DN110", "PP-HT bocht 45 DN160" }, offered.Intersect(new FilteredElementCollector(host.Document).OfClass(typeof(FamilySymbol)).Select(type => type.Name)));
                // the last type chosen is placed where the user clicks
                FamilyInstance placed = new FilteredElementCollector(host.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
                Assert.Equal("PP-HT bocht 45 DN160", placed.Symbol.Name);
                Assert.True(((LocationPoint)placed.Location).Point.IsAlmostEqualTo(new XYZ(10, 5, 0)));
                Assert.Equal(Result.Succeeded, host.Shutdown());
            }
        }
    }
}
