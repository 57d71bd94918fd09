/*
 * Drives ComponentBrowser and the frmTypeList picker, both opened by SearchObject2014's
 * constructors, and checks the chosen "file|type" strings. Each handler is registered with
 * FormsDriver.WhenOpen before the constructor that shows the form. The page's choice goes in
 * through the WebBrowser's ObjectForScripting.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// The component browser hands back the element the page chose, and the type picker the
    /// chosen types of a family file ("file|type"). The page's call goes through the window's scripting object.
    /// </summary>
    [Collection("RevitLayerGlobal")]
    public class ComponentBrowserTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each one gets a fresh document and
        /// RevitObject.
        /// </summary>
        public ComponentBrowserTests()
        {
            Document doc = new Document("Building");
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
        }

        [Fact]
        public void ComponentBrowserHandsBackTheFirstElementThePageChose()
        {
            FormsDriver.WhenOpen("ComponentBrowser", browser =>
            {
                ComponentBrowser.BrowserFunctions page = (ComponentBrowser.BrowserFunctions)browser.Controls.OfType<WebBrowser>().Single().ObjectForScripting;
                // Two entries are separated by a semicolon, and Result keeps only the first, DN50.
                page.SetElementUrls("valves/Ball valve.rfa|DN50;valves/Ball valve.rfa|DN65");
            });

            // The URL points at port 1, which nothing serves; the handler hands the result in
            // directly.
            SearchObject2014 search = new SearchObject2014(new System.Uri("http://127.0.0.1:1/ASearch/Index/"));

            Assert.Equal("valves/Ball valve.rfa|DN50", search.Result);
        }

        [Fact]
        public void TypePickerHandsBackTheChosenTypesOfTheFileOrNoneOnCancel()
        {
            FormsDriver.WhenOpen("frmTypeList", picker =>
            {
                ListBox types = picker.Controls.OfType<ListBox>().Single();
                types.SetSelected(0, true);
                // Rows 0 and 2 of DN15, DN20, DN25 are selected, giving DN15 and DN25 in list
                // order.
                types.SetSelected(2, true);
                picker.AcceptButton.PerformClick();
            });
            SearchObject2014 chosen = new SearchObject2014("Ball valve", "valves/Ball valve.rfa", new[] { "DN15", "DN20", "DN25" }.ToList());
            Assert.Equal(new[] { "valves/Ball valve.rfa|DN15", "valves/Ball valve.rfa|DN25" }, chosen.ResultUrls);

            // Closing without accepting leaves ResultUrls empty.
            FormsDriver.WhenOpen("frmTypeList", picker => picker.Close());
            SearchObject2014 cancelled = new SearchObject2014("Ball valve", "valves/Ball valve.rfa", new[] { "DN15" }.ToList());
            Assert.Empty(cancelled.ResultUrls);
        }
    }
}
