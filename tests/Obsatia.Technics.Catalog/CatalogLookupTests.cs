/*
 * Checks catalogue lookups against the test database held by CatalogTestDatabase: a connection
 * method and a classification read through controllers, ETIM values and ranges, pressure-class
 * comparison, light fittings found by size, material sizes taken from a recipe and the Revit
 * material list. Tests that need their own data first insert rows through
 * CatalogTestDatabase.Execute, each test using its own block of ids (3701, 38xx, 39xx). The
 * "catalogue" collection makes xUnit run these tests one after another with the other tests of
 * that collection rather than in parallel.
 */
using System.Linq;
using DecisionModel.Selectie;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Elektra;
using Obsatia.Technics.Catalog.Etim;
using Obsatia.Technics.Catalog.Preferences;
using RalneFen.Definitions;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsCatalog
{
    /// <summary>
    /// Lookups by component part and ETIM value, ETIM ranges, pressure classes, fittings by size,
    /// sizes per recipe and Revit materials.
    /// </summary>
    [Collection("catalogue")]
    public class CatalogLookupTests
    {
        [Fact]
        public void ConnectionMethodOnAPortOfAComponentPartIsFound()
        {
            // The controller is created without a database, so the test first asserts that the
            // static catalogue is available.
            Assert.NotNull(CatalogTestDatabase.Catalog);

            // Component part 2 and port 3 refer to rows already in the test catalogue, since this
            // test inserts nothing; that port's method is expected to carry code LM.
            ConnectionMethod method = new ConnectionMethodController().getConnectionMethod(new ComponentPart { Id = 2 }, 3);

            Assert.Equal("LM", method.Code);
        }

        [Fact]
        public void ASavedClassificationIsReadBackByItsCode()
        {
            Assert.NotNull(CatalogTestDatabase.Catalog);
            ClassificationController controller = new ClassificationController();

            // The new classification has no id, so it is read back with id 0 and its code UC01.
            Assert.True(controller.SaveOrUpdateClassification(new Classification { Code = "UC01", Description = "Own parts" }));

            Assert.Equal("Own parts", controller.getClassification(0, "UC01").Description);
        }

        [Fact]
        public void EtimValueDescriptionIsFoundByCodeAndLanguage()
        {
            // Both rows share the value code EV000080 and differ only by language, so getting
            // "Wit" and not "White" shows that the language argument selects the row.
            CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, "insert into ETIM_Value values ('EV000080','Wit','nl-NL'),('EV000080','White','en-GB')");

            Assert.Equal("Wit", new EtEtimValueController().GetEtimValueDescription("EV000080", "nl-NL"));
        }

        [Fact]
        public void EtimRangeBelowZeroKeepsItsSign()
        {
            Product product = new Product();
            // Type "R" marks a range, and its text uses '-' both as a sign and as the separator:
            // "-10-20" must split into -10 and 20, not at the first dash.
            product.Features.Add(new ProductFeature { ID = "EF000001", Type = "R", Value = "-10-20" });

            EtimKenmerk range = EtimProductConverter.GetEtimObjectFromProduct(product).Kenmerken[0];

            Assert.Equal(-10, range.LowValue);
            Assert.Equal(20, range.HighValue);
        }

        [Fact]
        public void ChangingAFeatureOfAClonedProductLeavesTheOriginal()
        {
            EtimObject product = new EtimObject { Kenmerken = new[] { new EtimKenmerk("EF000001", 5.0) } };

            // Only the clone's feature is changed, so the original keeping 5 shows that
            // CloneValues copies the features rather than sharing them.
            product.CloneValues().Kenmerken[0].NumValue = 7;

            Assert.Equal(5, product.Kenmerken[0].NumValue);
        }

        [Fact]
        public void PressureClassSevenAndAHalfSitsBetweenSevenAndEight()
        {
            // PN7.5 accepts a higher class and rejects a lower one: PN10 passes and PN7 fails, so
            // the half step must be kept when the codes are compared.
            PressureIncrementSpecification pn75 = new PressureIncrementSpecification(new PressureIncrement { Code = "PN7.5" });

            Assert.True(pn75.AppliesTo(new Part { PressureIncrement = new PressureIncrement { Code = "PN10" } }));
            Assert.False(pn75.AppliesTo(new Part { PressureIncrement = new PressureIncrement { Code = "PN7" } }));
        }

        [Fact]
        public void LightFittingsAreFoundByTheLengthAndWidthTheyReport()
        {
            // The rows chain a fitting (C010) to a component (C064) and a light fitting (E165)
            // through id 3701, giving the component the values 600, 100 and 300.
            CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, @"
insert into C010_HULPSTUKKEN (C010_ID,C010_ARTIKELNR,C005_ID,C009_ID,C012_ID,C010_IS_USERCONTENT) values (3701,'ARM600',1,1,1,0);
insert into C064_COMPONENTEN (C064_ID,C010_ID,C064_CODE,C064_BREEDTE,C064_HOOGTE,C064_DIEPTE) values (3701,3701,'A600',600,100,300);
insert into E165_ARMATUREN (E165_ID,C064_ID,E165_VERMOGEN,E165_AANTAL_LAMPEN) values (3701,3701,36,2)");

            // The bounds 500 to 700 and 250 to 350 enclose 600 and 300, and Assert.Single requires
            // that exactly one fitting in the catalogue matches.
            Armatuur fitting = Assert.Single(new ArmatuurController().getArmatuurCollection(null, null, 500, 700, 0, 0, 250, 350));

            Assert.Equal(600, fitting.Length);
            Assert.Equal(300, fitting.Width);
        }

        [Fact]
        public void RecipeOfTwoMaterialsListsTheSizesOfThoseMaterialsInTheirRanges()
        {
            // PE (3801) has diameters 40 and 50, PP (3802) has 75 and 160, and ST (3803) has 60;
            // the C036 rows give PE a 'B' size of 100, PP an 'H' size of 200 and ST one of each.
            CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, @"
insert into C034_LEIDINGMATERIALEN (C034_ID,C034_CODE) values (3801,'PE'),(3802,'PP'),(3803,'ST');
insert into C035_DIAMETERSPERMATERIAAL (C035_ID,C034_ID,C035_DIAMETER) values (3801,3801,40),(3802,3801,50),(3803,3802,75),(3804,3802,160),(3805,3803,60);
insert into C036_VOORKEURMATENRH (C036_ID,C034_ID,C036_TYPE,C036_MAAT) values (3801,3801,'B',100),(3802,3802,'H',200),(3803,3803,'B',300),(3804,3803,'H',400)");
            MaterialRecipe recipe = new MaterialRecipe();
            recipe.Add(new MaterialRecipeItem { Material = new Material { Id = 3801 }, DiameterFrom = 0, DiameterUntil = 50 });
            // The two items split the diameters at 50: PE covers 0 to 50 and PP covers 50 to 110,
            // while ST stays out of the recipe.
            recipe.Add(new MaterialRecipeItem { Material = new Material { Id = 3802 }, DiameterFrom = 50, DiameterUntil = 110 });

            MaterialSizes sizes = new MaterialSizesController().getMaterialSizesCollection(recipe)[0];

            // Worked through: PE gives 40 and 50, PP gives 75 while 160 falls outside 110, and
            // ST's 60 is excluded, so 40, 50, 75 remains. The widths take only PE's 'B' 100 and
            // the heights only PP's 'H' 200, so ST's 300 and 400 must not appear.
            Assert.Equal(new[] { 40.0, 50, 75 }, sizes.DiameterCollection.Select(d => d.Value).ToArray());
            Assert.Equal(new[] { 100.0 }, sizes.WidthCollection.Select(w => w.Value).ToArray());
            Assert.Equal(new[] { 200.0 }, sizes.HeightCollection.Select(h => h.Value).ToArray());
            // PP has the diameters 75 and 160, and the largest one not above 100 is 75.
            Assert.Equal(75, new MaterialSizesController().GetClosestSmallerOrEqualDiameter(3802, null, 100).Value);
        }

        [Fact]
        public void RevitMaterialsAreEachListedOnceWhateverUsesThem()
        {
            // RVT-PVC is referred to by two fitting materials and RVT-ST by none, so the list must
            // hold RVT-PVC once and still include the unused RVT-ST.
            CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, @"
insert into R137_MATERIALS (R137_ID,R137_CODE,R137_OMSCHRIJVING) values (3901,'RVT-PVC','PVC'),(3902,'RVT-ST','Staal');
insert into C009_HULPSTUKMATERIALEN (C009_ID,C009_CODE,R137_ID) values (3901,'PVC-U',3901),(3902,'PVC-C',3901)");

            string[] codes = new RvtMaterialController().getMaterialCollection().Select(m => m.Code).ToArray();

            // Only codes starting with "RVT-" are compared, so materials already in the catalogue
            // do not affect the result.
            Assert.Equal(new[] { "RVT-PVC", "RVT-ST" }, codes.Where(c => c.StartsWith("RVT-")).ToArray());
        }
    }
}
