using System;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using RalneFen.UI;
using Xunit;

namespace RalneFen.Tests.RalneFenUI
{
    /// <summary>
    /// Ribbon rights: after the add-in started with the served menu, RibbonHelper.SetMenu enables
    /// only the items the licensed menu ids allow; the licence stand-in refuses, so the served ones go grey.
    /// </summary>
    public class RibbonRightsTests
    {
        [Fact]
        public void WithoutALicenceTheServedItemsAreDisabledButStayVisible()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);

                RibbonHelper.SetMenu(null);

                var items = ComponentManager.Ribbon.FindTab("Galritra RalneFen").Panels.SelectMany(panel => panel.Source.Items).ToList();
                Assert.Contains(items, item => item.GetMenuItemID() == "5B0C6E0E-3C55-4C7B-9E55-0C1A7A1F3D02");
                Assert.All(items, item => Assert.False(item.IsEnabled));
                Assert.All(items, item => Assert.True(item.IsVisible));
                host.Shutdown();
            }
        }

        [Fact]
        public void TranslatedLabelsFallBackToTheKeyAndEmptyToASpace()
        {
            Assert.Equal("NoSuchLabelKey", RibbonHelper.GetTranslatedText("%NoSuchLabelKey%"));
            Assert.Equal("Plain text", RibbonHelper.GetTranslatedText("Plain text"));
            Assert.Equal(" ", RibbonHelper.GetTranslatedText(""));
        }
    }
}
