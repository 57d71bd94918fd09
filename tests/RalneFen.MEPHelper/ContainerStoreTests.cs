/*
 * Tests the local store of fitting containers. Containers are added under a store folder and found
 * again by family, type, execution code and a dictionary of connection sizes and angle. A second
 * helper, built with an empty path and the package flag set, collects containers for a package: it
 * writes its index and is saved as a zip, which the first store then imports. Elbow fills the real
 * parameter names and Key uses short keys, so every lookup depends on the store matching one to
 * the other. After each import, a fresh helper on the same folder must see both the old and the
 * imported entries.
 */
using System.Collections.Generic;
using System.IO;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.MEPHelper;
using RalneFen.Tests.RalneFenCloudServices;
using Xunit;

namespace RalneFen.Tests.RalneFenMEPHelper
{
    /// <summary>The local family-container store, its zip packages and the store version check.</summary>
    [Collection("RevitLayerGlobal")]
    public class ContainerStoreTests
    {
        /// <summary>
        /// Builds a bend container with both connections set to the same size. Its execution code
        /// "MM" is the third argument of every GetFromStore call below.
        /// </summary>
        private static FamilyContainer Elbow(string size, string angle) => new FamilyContainer
        {
            FamilyName = "52_Bocht_PP-HT",
            TypeName = "PP-HT bocht",
            Description = "Bocht DN" + size,
            IsFitting = true,
            ParameterValues = new Dictionary<string, string> { ["con 1_DN"] = size, ["con 2_DN"] = size, ["hoek"] = angle, ["uitvoering_code"] = "MM" },
        };

        /// <summary>
        /// Lookup key for GetFromStore, where C1 and C2 carry the two sizes and hk the angle. For
        /// example, Key("110", "45") must find the container Elbow("110", "45") stored.
        /// </summary>
        private static Dictionary<string, string> Key(string size, string angle) => new Dictionary<string, string> { ["C1"] = size, ["C2"] = size, ["hk"] = angle };

        [Fact]
        public void StoresFindsExportsAndImportsAContainerAndTakesTheOnlineVersion()
        {
            // Each test gets its own temporary folder, so entries from other tests can never
            // answer these lookups.
            string store = CloudServer.TempFolder();
            var helper = new ContainerStorageHelper(store, false, "nl-NL", "");
            Assert.True(helper.AddToStore(Elbow("110", "45")));
            Assert.True(helper.IsInStore(Elbow("110", "45")));
            // GetFromStore returns the whole container, so comparing its Description shows that
            // the DN110 entry came back and not another size.
            Assert.Equal("Bocht DN110", helper.GetFromStore("52_Bocht_PP-HT", "PP-HT bocht", "MM", "", Key("110", "45"), "nl-NL", "").Description);

            // An empty path with the flag set gives a helper meant for a package.
            // SaveIndexDocument runs before SaveZipToStream so the zip carries an index, which the
            // import needs (see APackageWithoutIndexIsNotImported).
            var package = new ContainerStorageHelper(string.Empty, true, "nl-NL", "");
            Assert.True(package.AddToStore(Elbow("125", "45")));
            package.SaveIndexDocument();
            string zip = Path.Combine(CloudServer.TempFolder(), "package.zip");
            // The package is written to its own temp folder, apart from the store it is imported
            // into.
            File.WriteAllBytes(zip, package.SaveZipToStream().ToArray());

            using (var server = CloudServer.Start())
            {
                // The online store version is read while this server runs. The version assertion
                // after the block shows it was kept in the store.
                Global.BlobSettings = new BlobSettings { BaseBlob = server.BaseUrl + "blob/ralnefen2014/" };
                // the package has no store version, so the store takes the one online
                Assert.True(helper.AddZippedStoreToLocal(zip, true));
            }
            // The package carried no version, so the store now reports the one fetched during the
            // import.
            Assert.Equal("5.3.2.0", helper.GetStoreBaseVersion().ToString());
            // A new helper on the same folder finds both the imported DN125 and the earlier DN110,
            // so the import merges into the store rather than replacing it.
            var reopened = new ContainerStorageHelper(store, false, "nl-NL", "");
            Assert.Equal("Bocht DN125", reopened.GetFromStore("52_Bocht_PP-HT", "PP-HT bocht", "MM", "", Key("125", "45"), "nl-NL", "").Description);
            Assert.Equal("Bocht DN110", reopened.GetFromStore("52_Bocht_PP-HT", "PP-HT bocht", "MM", "", Key("110", "45"), "nl-NL", "").Description);
        }

        [Fact]
        public void AnglesAboveNinetyAreKeptAsTheirSupplementAndUnknownSizesAreNotFound()
        {
            var helper = new ContainerStorageHelper(CloudServer.TempFolder(), false, "nl-NL", "");
            // The 135° bend is kept under its supplement, 180 − 135 = 45, which is why the 45° key
            // below finds it.
            Assert.True(helper.AddToStore(Elbow("110", "135")));

            Assert.NotNull(helper.GetFromStore("52_Bocht_PP-HT", "PP-HT bocht", "MM", "", Key("110", "45"), "nl-NL", ""));
            // A size never stored returns null, not a near match, and an empty key dictionary also
            // returns null.
            Assert.Null(helper.GetFromStore("52_Bocht_PP-HT", "PP-HT bocht", "MM", "", Key("160", "45"), "nl-NL", ""));
            Assert.Null(helper.GetFromStore("52_Bocht_PP-HT", "PP-HT bocht", "MM", "", new Dictionary<string, string>(), "nl-NL", ""));
        }

        [Fact]
        public void ALongTypeNameIsShortenedWithTheHashTheHostSavedItsStoresWith()
        {
            FamilyContainer elbow = Elbow("110", "45");
            // This type name is longer than fifty characters. In the path below, its folder keeps
            // the first 40 characters ("...die langer" plus its trailing space), then adds a space
            // and the hash.
            elbow.TypeName = "PP-HT bocht met een typenaam die langer is dan vijftig tekens";
            string store = CloudServer.TempFolder();
            // The file inside is named from the sizes and angle, 110x110 45°, followed by the same
            // hash.
            Assert.True(new ContainerStorageHelper(store, false, "nl-NL", "").AddToStore(elbow));

            // -1787596169 is this name's string hash on the 64-bit .NET Framework
            Assert.True(File.Exists(Path.Combine(store, "Store", "52_Bocht_PP-HT", "PP-HT bocht met een typenaam die langer  -1787596169", "110x110 45\u00b0 -1787596169.json")));
        }

        [Fact]
        public void NamesWithAnInchOrFeetMarkAreStoredFoundAndMerged()
        {
            // Puts an apostrophe (the feet or inch mark) in both the family name and the type
            // name, so the mark ends up in folder names and in the lookup.
            FamilyContainer Inch(string size)
            {
                FamilyContainer container = Elbow(size, "45");
                container.FamilyName = "52_Bocht_1'";
                container.TypeName = "PP-HT bocht 1'";
                return container;
            }

            string store = CloudServer.TempFolder();
            var helper = new ContainerStorageHelper(store, false, "nl-NL", "");
            Assert.True(helper.AddToStore(Inch("110")));
            Assert.True(helper.IsInStore(Inch("110")));
            Assert.Equal("Bocht DN110", helper.GetFromStore("52_Bocht_1'", "PP-HT bocht 1'", "MM", "", Key("110", "45"), "nl-NL", "").Description);

            var package = new ContainerStorageHelper(string.Empty, true, "nl-NL", "");
            Assert.True(package.AddToStore(Inch("125")));
            package.SaveIndexDocument();
            string zip = Path.Combine(CloudServer.TempFolder(), "package.zip");
            File.WriteAllBytes(zip, package.SaveZipToStream().ToArray());

            // Uses the single-argument import with no server running. The apostrophe names must
            // survive the zip round trip for both lookups after reopening.
            Assert.True(helper.AddZippedStoreToLocal(zip));
            var reopened = new ContainerStorageHelper(store, false, "nl-NL", "");
            Assert.Equal("Bocht DN125", reopened.GetFromStore("52_Bocht_1'", "PP-HT bocht 1'", "MM", "", Key("125", "45"), "nl-NL", "").Description);
            Assert.Equal("Bocht DN110", reopened.GetFromStore("52_Bocht_1'", "PP-HT bocht 1'", "MM", "", Key("110", "45"), "nl-NL", "").Description);
        }

        [Fact]
        public void APackageWithoutIndexIsNotImported()
        {
            string zip = Path.Combine(CloudServer.TempFolder(), "empty.zip");
            // A zip with a store entry but no index document must be refused with false.
            using (var zipFile = new Ionic.Zip.ZipFile())
            {
                zipFile.AddEntry("Store/x.json", "{}");
                zipFile.Save(zip);
            }
            Assert.False(new ContainerStorageHelper(CloudServer.TempFolder(), false, "nl-NL", "").AddZippedStoreToLocal(zip));
        }
    }
}
