using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.General;
using Xunit;

namespace RalneFen.Tests.RalneFenCloudServices
{
    /// <summary>The catalogue, family and pipe-definition web clients against the web stand-in.</summary>
    [Collection("RevitLayerGlobal")]
    public class CatalogueTests
    {
        private const string ProductId = "4f6e2c1a-0b7d-4c1e-9a35-5d2f1e7c8b90";

        [Fact]
        public void ReadsPipeSystemsContainerWithLookupTableAndPipeDefinition()
        {
            using (CloudServer.Start("nl-NL", "NEN"))
            {
                // the standard is sent: DIN's SAN is left out; "1" keeps the Revit systems only (not VWA)
                var systems = CatalogProvider.GetPipeSystemsNV("1");
                Assert.Equal(new[] { "HWA", "KWA", "RWA" }, systems.Select(nv => nv.Name));
                Assert.Equal("Regenwaterafvoer", systems["RWA"].StringValue);
                // Systems are asked for as one semicolon-separated list; SAN gets no definition
                // under NEN, so only VWA is keyed.
                var definitions = CatalogProvider.GetPipeSystemDefinitions("VWA;SAN", "52", null);
                Assert.Equal(new[] { "VWA" }, definitions.Keys);
                Assert.Equal("Vuilwaterafvoer", definitions["VWA"].Name);

                // Must be set before the container call, which writes the family's lookup CSV
                // under this folder in a "Pipe" subfolder.
                Global.LookUpTableLocation = CloudServer.TempFolder();
                FamilyContainer container = FamilyProvider.GetFamilyContainerWithLookupForProduct(ProductId, "DAL", "2022", "IDX", "", "nl-NL", "NEN", null);
                Assert.Equal("52_Bocht_PP-HT", container.FamilyName);
                Assert.Equal("NEN", container.StandardName);
                string lookupFile = Path.Combine(Global.LookUpTableLocation, "Pipe", "Elbow PP-HT.csv");
                Assert.Equal(File.ReadAllText(Path.Combine(StandIns.DataFolder, "family", "lookuptables", "Elbow PP-HT.csv")), File.ReadAllText(lookupFile));

                string setting = PipeDefinitionProvider.GetPipeDefinitionSetting(new PipeDefinitionSettingParams
                {
                    style = "IDX", manufacturerCode = "DAL", materialCode = "PPHT", pipeTypeName = "PP-HT ANSI", pipingStandard = PipingStandards.ANSI,
                });
                // The setting comes back as JSON text; Single also checks that exactly one size is
                // served.
                JObject definition = JObject.Parse(setting);
                Assert.Equal("PP-HT ANSI", (string)definition["PipeTypeName"]);
                Assert.Equal(114.3, (double)definition["Sizes"].Single()["OD"]);
            }
        }

        [Fact]
        public void UnknownProductBrandOrMaterialGiveNothing()
        {
            using (CloudServer.Start())
            {
                Global.LookUpTableLocation = CloudServer.TempFolder();
                // An unknown product gives null rather than throwing.
                Assert.Null(FamilyProvider.GetFamilyContainerWithLookupForProduct("00000000-0000-0000-0000-000000000000", null, "2022", "IDX", "", "nl-NL", "", null));
                // an empty brand is asked as IDX; a brand the product is not sold under gets nothing
                Assert.NotNull(FamilyProvider.GetFamilyContainerForProductID(ProductId, "2022", "", "", "nl-NL", "", null));
                Assert.Null(FamilyProvider.GetFamilyContainerForProductID(ProductId, "2022", "FLX", "", "nl-NL", "", null));
                // None of these calls leaves a Pipe lookup folder behind.
                Assert.False(Directory.Exists(Path.Combine(Global.LookUpTableLocation, "Pipe")));

                Assert.Equal(string.Empty, PipeDefinitionProvider.GetPipeDefinitionSetting(new PipeDefinitionSettingParams { style = "IDX", manufacturerCode = "DAL", materialCode = "PVC" }));
                // ErrorMessage is static and holds the reason for the last failed call.
                Assert.Equal("Not Found", PipeDefinitionProvider.ErrorMessage);
            }
        }

        [Fact]
        public void PartWithoutStandardDoesNotTakeTheStandardOfThePartBefore()
        {
            using (CloudServer.Start())
            {
                // A local factory, so each call below converts its own fresh part and no object is
                // shared between calls.
                Obsatia.Technics.Catalog.Part Elbow() => new Obsatia.Technics.Catalog.Part
                {
                    Domain = Obsatia.Technics.Catalog.Domain.Hulpstuk,
                    Type = new Obsatia.Technics.Catalog.PartType { Id = 1, Code = "B" },
                    NodeImplementation = new Obsatia.Technics.Catalog.NodeImplementation { Description = "Lijmen" },
                    ComponentPartFamily = new Obsatia.Technics.Catalog.ComponentPartFamily { Name = "Bocht.rfa", Path = "Pipe Fittings" },
                };
                LocalFamilyContainerConverter converter = new LocalFamilyContainerConverter();
                // A separate converter gives the baseline type name for a part converted with no
                // standard.
                string plain = new LocalFamilyContainerConverter().GetFamilyContainer(Elbow(), true).TypeName;

                // The same converter is used twice: first with NEN, then with no standard, and the
                // second call must match the baseline.
                Assert.NotEqual(plain, converter.GetFamilyContainer(Elbow(), true, "nl-NL", "NEN").TypeName);
                Assert.Equal(plain, converter.GetFamilyContainer(Elbow(), true).TypeName);
            }
        }

        [Fact]
        public void TranslationFallsBackToEnglishThenToTheDefaultValue()
        {
            using (CloudServer.Start())
            {
                RESTComponentPartFamilyController controller = new RESTComponentPartFamilyController();
                // No de-DE row exists, so the English text comes back rather than the default
                // "Winkel".
                Assert.Equal("angle", controller.GetFieldTranslation("R189", "HOEK", "", "de-DE", "", "Winkel"));
                // a key with no row gives the default value, not null
                Assert.Equal("Lengte", controller.GetFieldTranslation("R189", "LENGTE", "", "de-DE", "", "Lengte"));
            }
        }
    }
}
