/*
 * Reads the add-in menu, blob settings and search types from the running service, and checks what
 * FillBlobSettings does when the service cannot be reached. Both tests write Global.BlobSettings,
 * which FillBlobSettings fills in place.
 */
using System.Linq;
using RalneFen.CloudServices;
using RalneFen.General;
using Xunit;

namespace RalneFen.Tests.RalneFenCloudServices
{
    /// <summary>The licensing client's menu, blob settings and search types from the web stand-in.</summary>
    [Collection("RevitLayerGlobal")]
    public class LicensingTests
    {
        [Fact]
        public void ReadsMenuBlobSettingsAndSearchTypes()
        {
            using (var server = CloudServer.Start("en"))
            {
                var menu = LicensingProvider.GetAddinMenuByVersion("CLAB", 2022);
                Assert.Equal("Galritra RalneFen", menu.First().RibbonName);

                LicensingProvider.FillBlobSettings();
                // The content blob URL is built on the server's own base URL.
                Assert.Equal(server.BaseUrl + "blob/ralnefen2014/content/", Global.BlobSettings.ContentBlob);
                Assert.Equal("contentlab", Global.BlobSettings.CLABContainer);

                var searchTypes = LicensingProvider.GetClabSearchTypes();
                Assert.Equal("IDX", searchTypes["Dalrivik"]);
                // Exactly two search types come back.
                Assert.Equal(2, searchTypes.Count);
            }
        }

        [Fact]
        public void WithoutTheServiceKeepsTheSettingsAndFillsTheGapsWithDefaults()
        {
            Global.WebUrl = "http://127.0.0.1:1/";
            // ContentBlob is given with no trailing slash, and the next assertion shows one is
            // added.
            Global.BlobSettings = new BlobSettings { MIDENOBlob = "http://store.test/ralnefen2014/uobcdc/", ContentBlob = "http://store.test/ralnefen2014/content" };

            LicensingProvider.FillBlobSettings();

            Assert.Equal("http://store.test/ralnefen2014/content/", Global.BlobSettings.ContentBlob);
            // the base blob is the container above the MIDENO blob
            Assert.Equal("http://store.test/ralnefen2014/", Global.BlobSettings.BaseBlob);
            // The content container is the first path segment of the given blob URLs.
            Assert.Equal("ralnefen2014", Global.BlobSettings.ContentContainer);
            // The cache blob is filled by FillBlobSettings and always ends with a slash.
            Assert.EndsWith("/", Global.BlobSettings.CacheBlob);
        }
    }
}
