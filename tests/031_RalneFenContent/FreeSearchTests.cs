using System;
using System.Linq;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.R031
{
    /// <summary>Job A2: the ribbon's free-search box opens the component browser on the search page with the typed query.</summary>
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
    }
}
