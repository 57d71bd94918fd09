using System;
using System.IO;
using RalneFen.CloudServices;
using RalneFen.General;
using Xunit;

namespace RalneFen.Tests.RalneFenCloudServices
{
    /// <summary>Blobs downloaded from the stand-in's blob store and their timestamps read.</summary>
    [Collection("RevitLayerGlobal")]
    public class BlobTests
    {
        private static readonly string Blob = Path.Combine(StandIns.DataFolder, "blob", "ralnefen2014", "content", "2022", "NEN", "containers", "52_Bocht_PP-HT.zip");

        [Fact]
        public void DownloadsABlobAndReadsItsTimestamp()
        {
            using (CloudServer.Start("nl-NL", "NEN"))
            {
                LicensingProvider.FillBlobSettings();
                CloudStore.RevitVersion = "2022";
                CloudStore store = new CloudStore();
                string folder = CloudServer.TempFolder();

                // %contentblob%, %rvtversion% and %standard% are filled in from the blob settings, version and standard
                Assert.True(store.GetFileFromCloud("52_Bocht_PP-HT.zip", "%contentblob%%rvtversion%/%standard%containers", folder));
                Assert.Equal(File.ReadAllBytes(Blob), File.ReadAllBytes(Path.Combine(folder, "52_Bocht_PP-HT.zip")));

                // the family's two articles are in one package, page 1; its URL carries 2014 for the client's Revit version
                Assert.Equal(2, FamilyProvider.GetArticleCount4Family("52_Bocht_PP-HT.rfa"));
                Uri package = FamilyProvider.GetFamilyContainersURI4Family("52_Bocht_PP-HT", false, 1, 100);
                Assert.Null(FamilyProvider.GetFamilyContainersURI4Family("52_Bocht_PP-HT", false, 2, 100));
                DateTime modified;
                Assert.True(store.FileExistsInCloud(package, out modified));
                Assert.Equal(File.GetLastWriteTimeUtc(Blob).ToString("s"), modified.ToUniversalTime().ToString("s"));
            }
        }

        [Fact]
        public void AMissingBlobIsNotDownloaded()
        {
            using (CloudServer.Start("nl-NL", "DIN"))
            {
                LicensingProvider.FillBlobSettings();
                CloudStore.RevitVersion = "2022";
                CloudStore store = new CloudStore();
                string folder = CloudServer.TempFolder();

                // under the DIN standard the blob is not there; the web fallback finds nothing either
                Assert.False(store.GetFileFromCloud(new Uri(Global.BlobSettings.ContentBlob + "2014/DIN/containers/52_Bocht_PP-HT.zip"), "52_Bocht_PP-HT.zip", folder));
                Assert.False(File.Exists(Path.Combine(folder, "52_Bocht_PP-HT.zip")));
                Assert.False(store.FileExistsInCloud(new Uri(Global.BlobSettings.ContentBlob + "2014/DIN/containers/52_Bocht_PP-HT.zip")));
            }
        }
    }
}
