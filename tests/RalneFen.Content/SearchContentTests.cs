using System;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Obsatia.Technics.Catalog;
using RalneFen.Content;
using RalneFen.General;
using RalneFen.RevitLayer;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// The search API for other add-ins opens the search window with the preset filters and hands back
    /// the family container of the article put in the basket (the page's call goes through WebFunctions).
    /// </summary>
    [Collection("RevitLayerGlobal")]
    public class SearchContentTests
    {
        [Fact]
        public void PresetSearchHandsBackTheContainerOfTheBasketArticle()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                Global.WebUrl = server.BaseUrl;
                Global.RevitVersion = "2022";
                // A new GUID-named folder, so each run gets its own lookup location.
                Global.LookUpTableLocation = Path.Combine(Path.GetTempPath(), "content-lookup-" + Guid.NewGuid().ToString("N"));
                Document doc = new Document("Building");
                RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));

                string presetCriteria = null;
                // Armed before the search call, because that call blocks in the window's modal
                // loop, where the timer ticks.
                FormsDriver.WhenOpen("frmSearchBrowser", browser =>
                {
                    presetCriteria = ((frmSearchBrowser)browser).PreSetSearchCriteria;
                    WebFunctions page = (WebFunctions)browser.Controls.Find("webBrowser1", true).OfType<WebBrowser>().Single().ObjectForScripting;
                    dynamic basket = new ExpandoObject();
                    // The basket arrives as a JSON string in a member named basket.
                    basket.basket = "{\"Results\":[{\"ArticleID\":\"DALRIVIK|4f6e2c1a-0b7d-4c1e-9a35-5d2f1e7c8b90\",\"ManufacturerCode\":\"\"}]}";
                    page.GetBasket(basket);
                });

                SearchContent search = new SearchContent(string.Empty) { Manufacturer = "Wavin", Angle = 45, Dimension1 = ShapeDimension.Null, Dimension2 = ShapeDimension.Null };
                RalneFen.Definitions.FamilyContainer container = search.SearchByPresetFilterCriteria();

                // Only manufacturer and angle appear; the null dimensions add nothing.
                Assert.Equal("S198_FABRIKANT$eq$Wavin$A~S198_HOEK$eq$45$N", presetCriteria);
                Assert.Equal("52_Bocht_PP-HT", container.FamilyName);
            }
        }
    }
}
