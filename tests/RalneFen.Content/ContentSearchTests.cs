using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalneFen.Content;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.Stubs.WebService;
using RalneFen.WinRegistry;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// The product search: the shared search window opens on the search page with the filters the
    /// call and the remembered settings give; the page's choice comes back as the product's family container
    /// from the web stand-in. (No browser engine runs under Mono: the test calls the window's scripting object
    /// as the page does.)
    /// </summary>
    [Collection("add-in")]
    public class ContentSearchTests
    {
        private const string ProductId = "4f6e2c1a-0b7d-4c1e-9a35-5d2f1e7c8b90";
        private static WebServiceServer StartServer()
        {
            WebServiceServer server = StandIns.StartWebService();
            Global.WebUrl = server.BaseUrl;
            Global.RevitVersion = "2022";
            Global.LookUpTableLocation = Path.Combine(Path.GetTempPath(), "content-lookup-" + Guid.NewGuid().ToString("N"));
            return server;
        }

        [Fact]
        public void ProductChosenOnTheSearchPageComesBackAsItsFamilyContainer()
        {
            using (WebServiceServer server = StartServer())
            {
                Uri searchPage = new Uri(server.BaseUrl + "ASearch/Index/");
                Uri opened = null;
                FormsDriver.WhenOpen("BrowserContainer", browser =>
                {
                    opened = ((IComponentBrowser)browser).browserUrl;
                    ComponentBrowser.BrowserFunctions page = (ComponentBrowser.BrowserFunctions)browser.Controls.OfType<WebBrowser>().Single().ObjectForScripting;
                    page.SetProduct(ProductId, "EC010101", "DN=110");
                });

                ContentSearch search = new ContentSearch(searchPage, "IDX", new[] { "PipeFitting" }, string.Empty, null);
                // under Mono the kept search window keeps this answer (OK) when next closed: other tests get a new one
                ContentGlobal.browserContainer = null;

                Assert.Equal(searchPage, opened);
                Assert.Equal(ProductId, search.Result);
                Assert.Equal("52_Bocht_PP-HT", search.FamilyContainer.FamilyName);
                // the container has no class of its own: it takes the class the page ended on, which is remembered
                Assert.Equal("EC010101", search.FamilyContainer.EtimClassId);
                Assert.Equal("EC010101", dalrivikRegistry.GetRegValue("Search\\IDX", "LastClass", ""));
                Assert.Equal("DN=110", dalrivikRegistry.GetRegValue("Search\\IDX\\EC010101", "LastCriteria", ""));
            }
        }

        [Fact]
        public void GenericProductChosenWithoutProductIdRemembersTheClassAndDoesNotFail()
        {
            using (WebServiceServer server = StartServer())
            {
                ContentGlobal.browserContainer = null;
                FormsDriver.WhenOpen("BrowserContainer", browser =>
                {
                    // the page hands back a generic ETIM product, with no product id
                    ((IComponentBrowser)browser).EtimProduct = new Product { ProductClassID = "EC000401" };
                    ((IComponentBrowser)browser).EtimClassFilter = "EC000401";
                    browser.DialogResult = DialogResult.OK;
                });

                ContentSearch search = new ContentSearch(new Uri(server.BaseUrl + "ASearch/Index/"), "IDX", new[] { "PipeFitting" }, string.Empty, null);
                ContentGlobal.browserContainer = null;

                Assert.Null(search.Result);
                Assert.Equal("EC000401", dalrivikRegistry.GetRegValue("Search\\IDX", "LastClass", ""));
            }
        }

        [Fact]
        public void GroupWithoutClassOpensOnTheClassLastUsedInThatGroup()
        {
            using (WebServiceServer server = StartServer())
            {
                dalrivikRegistry.SetRegValue("Search\\IDX\\Groups\\EG000020", "LastClass", "EC011343");
                string group = null;
                string etimClass = null;
                FormsDriver.WhenOpen("BrowserContainer", browser =>
                {
                    group = ((IComponentBrowser)browser).EtimGroupFilter;
                    etimClass = ((IComponentBrowser)browser).EtimClassFilter;
                    browser.Close();
                });

                ContentSearch search = new ContentSearch(new Uri(server.BaseUrl + "ASearch/Index/"), "IDX", new[] { "PipeFitting", "G:EG000020" }, string.Empty, null);

                Assert.Equal("EG000020", group);
                Assert.Equal("EC011343", etimClass);
                // closed without a choice: nothing comes back
                Assert.Null(search.Result);
                Assert.Null(search.FamilyContainer);
            }
        }

        [Fact]
        public void NextSearchOnTheKeptWindowDoesNotInheritTheEarlierFilters()
        {
            using (WebServiceServer server = StartServer())
            {
                Uri searchPage = new Uri(server.BaseUrl + "ASearch/Index/");
                string[] filters = null;
                Action<Form> read = browser =>
                {
                    IComponentBrowser page = (IComponentBrowser)browser;
                    filters = new[] { page.EtimGroupFilter, page.EtimClassFilter, page.PreSetSearchCriteria };
                    browser.Close();
                };
                FormsDriver.WhenOpen("BrowserContainer", read);
                new ContentSearch(searchPage, "UNIEK", new[] { "PipeFitting", "EG000020", "DN=110$" }, string.Empty, null);
                Assert.Equal(new[] { "EG000020", "", "DN=110$" }, filters);

                FormsDriver.WhenOpen("BrowserContainer", read);
                new ContentSearch(searchPage, "UNIEK", new[] { "PipeFitting" }, string.Empty, null);
                ContentGlobal.browserContainer = null;

                Assert.Equal(new[] { "", "", "" }, filters);
            }
        }
    }
}
