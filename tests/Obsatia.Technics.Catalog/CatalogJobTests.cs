/*
 * Exercises the Obsatia catalogue against the shared SQLite database in
 * CatalogTestDatabase.Catalog. Tests cover part search, saving user parts, the LWPart round trip,
 * filling parts in bulk, radiator output, segment bends, manufacturers and connection method
 * families. Several tests write to that shared database: a user part, a manufacturer, raw rows
 * with id 341 and a temporary table rename. Running the "catalogue" collection in sequence keeps
 * those writes from overlapping. Tests that build controllers without arguments assert first that
 * the catalogue is not null.
 */
using System;
using Newtonsoft.Json;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Exceptions;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsCatalog
{
    /// <summary>
    /// Part search, user parts, LWPart, radiator output and segment bends on a small SQLite
    /// catalogue.
    /// </summary>
    [Collection("catalogue")]
    public class CatalogJobTests
    {
        /// <summary>
        /// Every lookup here uses manufacturer WAVIN, so only the article number varies.
        /// </summary>
        private static Part GetPart(PartController controller, string article)
        {
            return controller.GetPart(new ManufacturerArticle { ManufacturerCode = "WAVIN", ArticleNumber = article });
        }

        [Fact]
        public void GetPartsByFilterReturnsTheMatchingPartsWithTheirConnectors()
        {
            PartController controller = new PartController(CatalogTestDatabase.Catalog);

            // port 1 at 110 mm rules out the 160 mm elbow; the type rules out the 110 mm tee
            PartCollection parts = controller.GetParts(1, new ShapeDimension(110, 0, 0, Shape.Round), null, 90, PartType.Elbow, null, null, false, null, null, null, null);

            // Only B110 passes both the 110 mm port filter and the elbow type.
            Part elbow = Assert.Single(parts);
            Assert.Equal("B110", elbow.ArticleNr);
            Assert.Equal("B", elbow.Type.Code);
            Assert.Equal("LM", elbow.NodeImplementation.Code);
            // The elbow has two connectors, both read from the catalogue, with LM as connection
            // method.
            Assert.Equal(2, elbow.GetConnectors().Count);
            Assert.Equal(110, elbow.GetConnector(2).Diameter);
            Assert.Equal("LM", elbow.GetConnector(1).ConnectionMethod.Code);
        }

        [Fact]
        public void PartStoredAsUserContentIsReadBack()
        {
            PartController controller = new PartController(CatalogTestDatabase.Catalog);
            // The stored B110 elbow is loaded with its display parameters, then given a new
            // article, a HOH of 175 and 125 mm on every connector.
            Part part = GetPart(controller, "B110");
            controller.AddDisplayParameters(part);
            part.ArticleNr = "USR-125";
            part.GetDisplayParameter("HOH").DoubleValue = 175;
            foreach (Connector connector in part.GetConnectors())
                connector.Diameter = 125;

            // SavePart reports success with true.
            Assert.True(controller.SavePart(part));

            Part stored = GetPart(controller, "USR-125");
            controller.AddDisplayParameters(stored);
            Assert.True(stored.IsUserItem);
            // The saved part is a new user item with its own id, not an overwrite of B110's id
            // "1".
            Assert.NotEqual("1", stored.PartId);
            Assert.Equal(2, stored.GetConnectors().Count);
            Assert.Equal(125, stored.GetConnector(1).Diameter);
            // The test never changed ZaagMaat, so the value 60 read back came over with the copied
            // connector.
            Assert.Equal(60, stored.GetConnector(1).ZaagMaat);
            Assert.Equal(175, stored.GetDisplayParameter("HOH").DoubleValue);
        }

        [Fact]
        public void LWPartOfADefinedPartMakesThePartAgain()
        {
            PartController controller = new PartController(CatalogTestDatabase.Catalog);
            Part part = GetPart(controller, "B110");
            // The part is marked as not coming from the database; the JSON round trip must keep
            // that flag along with the new article and description.
            part.IsDBPart = false;
            part.ArticleNr = "DEF-110";
            part.Description = "Own elbow";

            // Serialising the light LWPart and rebuilding it with ToPart must restore subtype,
            // connectors and connection method.
            string json = JsonConvert.SerializeObject(part.ToLWPart());
            Part back = JsonConvert.DeserializeObject<LWPart>(json).ToPart();

            Assert.Equal("DEF-110", back.ArticleNr);
            Assert.Equal("Own elbow", back.Description);
            Assert.False(back.IsDBPart);
            Assert.Equal("B90", back.SubType.Code);
            Assert.Equal(2, back.GetConnectors().Count);
            Assert.Equal(110, back.GetConnector(1).Diameter);
            Assert.Equal("LM", back.GetConnector(1).ConnectionMethod.Code);
        }

        [Fact]
        public void UpdatePartsFillsPartsThatShareAnId()
        {
            PartController controller = new PartController(CatalogTestDatabase.Catalog);
            // Two parts share id "1" and a third is found by article and manufacturer; UpdateParts
            // must fill all three, the duplicate included.
            Part byId = new Part { PartId = "1" };
            Part again = new Part { PartId = "1" };
            Part byArticle = new Part { ArticleNr = "B110", Manufacturer = new Manufacturer { Code = "WAVIN" } };
            PartCollection parts = new PartCollection();
            parts.Add(byId);
            parts.Add(again);
            parts.Add(byArticle);

            controller.UpdateParts(parts);

            foreach (Part part in parts)
            {
                Assert.Equal("Bocht 110", part.Description);
                Assert.Equal(2, part.GetConnectors().Count);
            }
        }

        [Fact]
        public void RadiatorOutputUsesTheCorrectionFactorOfItsTemperatures()
        {
            Assert.NotNull(CatalogTestDatabase.Catalog);
            // 75/65/20 is in the table with factor 1.0
            Radiator tabled = new Radiator { Capacity = 1234, Environment = "75|65|20" };
            // Factor 1.0 for 75/65/20 leaves the capacity unchanged at 1234.
            Assert.Equal(1234, tabled.ActualCapacity);

            // 70/50/20 is not: 1 / (40/50)^1.3 rounded to 1.34
            Radiator computed = new Radiator { Capacity = 1000, Environment = "70|50|20" };
            // 1000 times the rounded factor 1.34 gives 1340.
            Assert.Equal(1340, computed.ActualCapacity);

            // a mean temperature at room temperature gives no output
            Assert.Equal(0, new CorrectionFactorController().getCorrectionFactor(20, 20, 20));
        }

        [Fact]
        public void RadiatorOutputFollowsANewCapacityOrTemperatures()
        {
            Assert.NotNull(CatalogTestDatabase.Catalog);
            Radiator radiator = new Radiator { Capacity = 1000, Environment = "75|65|20" };
            // ActualCapacity follows each change: 1000 at factor 1.0, then 1500, then 1500 × 1.34
            // = 2010 after the new temperatures.
            Assert.Equal(1000, radiator.ActualCapacity);

            radiator.Capacity = 1500;
            Assert.Equal(1500, radiator.ActualCapacity);

            radiator.Environment = "70|50|20";
            Assert.Equal(2010, radiator.ActualCapacity);
        }

        [Fact]
        public void SegmentBendTakesItsRadiusFromTheCatalogueBendingDimensions()
        {
            Assert.NotNull(CatalogTestDatabase.Catalog);
            // The BU node implementation supplies the bending dimensions the segment uses.
            NodeImplementation bending = new NodeImplementationController().getNodeImplementation(0, "BU");
            Segment segment = new Segment();
            segment.Dimension = new ShapeDimension(110, 0, 0, Shape.Round);
            segment.SetBending(bending, new SubType { Code = "B90" });

            // A 45° bend on a 110 mm round segment takes radius 330 from the catalogue's bending
            // dimensions.
            Part bend = segment.GetBend(45, 0);

            Assert.Equal(330, bend.GetDisplayParameter("R").DoubleValue);
            Assert.Equal(45, bend.Angle);
            Assert.Equal("B", bend.Type.Code);
            // ZaagMaat equals R·tan(angle/2): 330 × tan(22.5°) ≈ 136.69, compared to six decimal
            // places.
            Assert.Equal(330 * Math.Tan(Math.PI / 8), bend.GetConnector(1).ZaagMaat, 6);
            Assert.Equal(2, bend.GetConnectors().Count);

            // the bending dimension allows angles below 90 only, and no bend goes over 90
            Assert.Throws<TechnicsException>(() => segment.GetBend(90, 0));
            Assert.Throws<TechnicsException>(() => segment.GetBend(100, 400));
        }

        [Fact]
        public void ASavedManufacturerIsListedAndLookedUpAsSaved()
        {
            Assert.NotNull(CatalogTestDatabase.Catalog);
            ManufacturerController controller = new ManufacturerController();
            // The count is taken first, so the check holds whatever manufacturers the catalogue
            // already has.
            int listed = controller.getManufacturerCollection().Count;

            Assert.True(controller.SaveOrUpdateManufacturer(new Manufacturer { Code = "OWN", Description = "Own" }));
            Assert.Equal(listed + 1, controller.getManufacturerCollection().Count);

            // Saving the same code again updates the description instead of adding a second row.
            Assert.True(controller.SaveOrUpdateManufacturer(new Manufacturer { Code = "OWN", Description = "Own make" }));
            Assert.Equal("Own make", controller.getManufacturer(0, "OWN").Description);
        }

        [Fact]
        public void ConnectionMethodFamilyIsNotKeptWithoutItsParameterLinks()
        {
            // Raw rows with id 341 link family KLF, parameter L and connection method KL through
            // R191_PARAMETERMAPPING.
            CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, @"
insert into R188_PARAMETRICFAMILIES (R188_ID,R188_CODE,R188_FAMILYNAME) values (341,'KLF','Klem.rfa');
insert into R189_FAMILYPARAMETERS (R189_ID,R189_CODE,R189_NAAM) values (341,'KL_L','L');
insert into R191_PARAMETERMAPPING (R191_ID,R189_ID,R188_ID) values (341,341,341);
insert into C007_AANSLUITINGSMETHODES (C007_ID,C007_CODE,C007_OMSCHRIJVING,R188_ID) values (341,'KL','Klem',341)");
            Connector connector = new Connector { Port = 1, Shape = Shape.Round, ConnectionMethod = new ConnectionMethod { Code = "KL", Description = "Klem" } };
            ConnectionMethodFamilyController controller = new ConnectionMethodFamilyController();

            // the family's parameter links can't be read while their table is away
            CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, "alter table R189_FAMILYPARAMETERS rename to R189_AWAY");
            // The finally block restores the table name even when the assertion fails, so later
            // tests on the shared catalogue still find it.
            try { Assert.Throws<TechnicsException>(() => controller.GetFamilyForConnectionMethod(connector)); }
            finally { CatalogTestDatabase.Execute(CatalogTestDatabase.Catalog, "alter table R189_AWAY rename to R189_FAMILYPARAMETERS"); }

            // Once the table is back, the family for KL lists parameter L among its links.
            Assert.True(controller.GetFamilyForConnectionMethod(connector).ParameterLinkCollection.Contains("L"));
        }
    }
}
