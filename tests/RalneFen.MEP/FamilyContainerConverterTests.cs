/*
 * Converts catalogue parts and ETIM products into family containers against the shared test
 * catalogue, which Catalog seeds once with a parametric family, its type hierarchy, a two-port
 * fitting article "B45-110", a parameter mapping, an ETIM class mapping and an NEN type-name
 * syntax. The facts cover a fitting, a reducer, a type name that depends on the standard, a duct
 * without a family, an unmapped valve, ETIM products, and the asynchronous route that prefers a
 * part's ETIM product over the catalogue.
 */
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Data.Database;
using RalneFen.Definitions;
using RalneFen.MEP;
using RalneFen.Tests.ObsatiaTechnicsCatalog;
using Xunit;

namespace RalneFen.Tests.RalneFenMEP
{
    /// <summary>
    /// A catalogue part and an ETIM product turned into family containers, on the test
    /// catalogue with a parametric family (ids from 350 on) mapped to the 110 mm elbow's kind.
    /// </summary>
    [Collection("catalogue")]
    public class FamilyContainerConverterTests
    {
        /// <summary>
        /// Catalog splits this text on ';' to get its statements, so no statement and no quoted
        /// value may contain a semicolon.
        /// </summary>
        private const string Seed = @"
insert into R188_PARAMETRICFAMILIES (R188_ID,R188_CODE,R188_FAMILYNAME,R188_PATH) values (350,'BOCHT45','PVC Bocht 45.rfa','Pipe Fittings');
insert into C001_DOMEINEN values (350,'HS','Hulpstuk');
insert into C003_TYPE (C003_ID,C001_ID,C002_ID,C003_CODE,C003_OMSCHRIJVING) values (350,350,1,'B','Bocht');
insert into C022_SUBTYPE (C022_ID,C003_ID,C022_CODE,C022_OMSCHRIJVING,C002_ID) values (350,350,'B45','Bocht 45',1);
insert into C005_ONDERDELEN (C005_ID,C022_ID,C006_ID,C004_ID,R188_ID) values (350,350,1,1,350);
insert into C008_AANSLUITINGENPERONDERDELEN (C008_ID,C005_ID,C007_ID,C008_POORTNR,C008_VORM) values (350,350,1,1,0),(351,350,1,2,0);
insert into C010_HULPSTUKKEN (C010_ID,C010_ARTIKELNR,C010_OMSCHRIJVING,C010_OMSAFMETING,C010_HOEK,C005_ID,C009_ID,C012_ID,C010_IS_USERCONTENT) values (350,'B45-110','Bocht 45 110','110',45,350,1,1,0);
insert into C011_VERBINDINGEN (C011_ID,C010_ID,C008_ID,C011_DIAMETER,C011_ZAAGMAAT,C011_X,C011_XAFTAKX) values (350,350,350,110,30,-30,-1),(351,350,351,110,30,0,0);
insert into R189_FAMILYPARAMETERS (R189_ID,R189_CODE,R189_NAAM,R189_PARAMETERTYPE,R189_FORMULA,R189_WAARDENUM) values (350,'D1','nominale diameter',1,'D1',0);
insert into R191_PARAMETERMAPPING (R191_ID,R189_ID,R188_ID) values (350,350,350);
insert into ET01_VERTAALKLASSE (ET01_ID,ET01_ECKLASSECODE,R188_ID) values (350,'EC010367',350);
insert into S213_STANDARD (S213_ID,S213_STANDARD,S213_TYPESYNTAX,S213_TYPESYNTAXFIT) values (350,'NEN','%_material%','%_material%_%_subtype%');
";
        /// <summary>
        /// Both fields are static, so the seeding is shared by every instance xUnit creates per
        /// fact; the lock keeps two threads from running the inserts at once.
        /// </summary>
        private static readonly object s_lock = new object();
        private static bool s_seeded;

        private static IDatabaseConnection Catalog
        {
            get
            {
                IDatabaseConnection catalog = CatalogTestDatabase.Catalog;
                lock (s_lock)
                {
                    if (!s_seeded)
                    {
                        // The piece after the final ';' holds only whitespace and is skipped by
                        // the Trim check.
                        foreach (string statement in Seed.Split(';'))
                            if (statement.Trim().Length > 0)
                                catalog.ExecuteNonQuery(statement);
                        // The flag is set only after every statement has run: if one throws, it
                        // stays false and the next access starts the inserts again.
                        s_seeded = true;
                    }
                }
                return catalog;
            }
        }

        private static Part GetPart(string article)
        {
            // The part is looked up by manufacturer code and article number in the seeded
            // catalogue.
            PartController controller = new PartController(Catalog);
            return controller.GetPart(new ManufacturerArticle { ManufacturerCode = "WAVIN", ArticleNumber = article });
        }

        [Fact]
        public void CataloguePartBecomesAFamilyContainer()
        {
            Part part = GetPart("B45-110");
            FamilyContainerConverter converter = new FamilyContainerConverter();

            FamilyContainer container = converter.GetFamilyContainer(part);

            // The converter's ErrorMessage is the failure message, so a null container shows why
            // the conversion failed.
            Assert.True(container != null, converter.ErrorMessage);
            Assert.Equal("PVC Bocht 45", container.FamilyName);
            Assert.True(container.IsFitting);
            Assert.Equal("wavin bocht 45 lijmen pvc", container.LookupTableName);
            Assert.Equal("bocht 45 lijmen pvc_wavin", container.TypeName);
            // The placeholders stay unresolved, and the file name comes from R188_FAMILYNAME,
            // without the 'Pipe Fittings' folder of R188_PATH.
            Assert.Equal("%uobblob%%rvtversion%/PVC Bocht 45.rfa", container.Path);
            // the family's parameter link D1 evaluated on the part, and the connector values
            Assert.Equal("110", container.ParameterValues["nominale diameter"]);
            // 30 is the C011_ZAAGMAAT seeded for the connection on port 2.
            Assert.Equal("30", container.ParameterValues["con 2_L"]);
            Assert.Equal("B45-110", container.ParameterValues["artikelnummer"]);
        }

        [Fact]
        public void AReducerOnAFamilyNameWithoutUnderscoreGetsAContainer()
        {
            Part part = GetPart("B45-110");
            // Type 350 with code "V" takes the place of the seeded "B".
            part.Type = new PartType { Id = 350, Code = "V" };
            FamilyContainerConverter converter = new FamilyContainerConverter();

            FamilyContainer container = converter.GetFamilyContainer(part);

            // a reducer's family name gets "_m", leaving one character after the underscore
            Assert.True(container != null, converter.ErrorMessage);
            Assert.Equal("PVC Bocht 45_m", container.FamilyName);
        }

        [Fact]
        public void PartWithoutStandardDoesNotTakeTheStandardOfThePartBefore()
        {
            FamilyContainerConverter converter = new FamilyContainerConverter();

            // With language "nl-NL" and standard "NEN", the name follows the S213_TYPESYNTAXFIT
            // "%_material%_%_subtype%", giving "pvc_bocht 45".
            Assert.Equal("pvc_bocht 45", converter.GetFamilyContainer(GetPart("B45-110"), false, "nl-NL", "NEN").TypeName);
            // The same converter, called next without a standard, goes back to the default type
            // name.
            Assert.Equal("bocht 45 lijmen pvc_wavin", converter.GetFamilyContainer(GetPart("B45-110")).TypeName);
        }

        [Fact]
        public void DuctWithoutAFamilyGetsAContainerWithItsPartOnly()
        {
            // Reading Catalog seeds the database before the converter runs.
            IDatabaseConnection catalog = Catalog;
            FamilyContainerConverter converter = new FamilyContainerConverter();
            Part duct = new Part { ArticleNr = "KAN-200", Type = PartType.Duct };
            Part valve = new Part { ArticleNr = "V-1", Type = new PartType { Code = "AF" } };

            // A duct with no mapped family still gets a container, with an empty FamilyName and
            // the part in PartJSON.
            FamilyContainer container = converter.GetFamilyContainer(duct);
            Assert.Equal("", container.FamilyName);
            Assert.Contains("KAN-200", container.PartJSON);

            // A part of type "AF" has no family mapping, so the result is null and the reason is
            // in ErrorMessage.
            Assert.Null(converter.GetFamilyContainer(valve));
            Assert.Contains("No mapping of part to family", converter.ErrorMessage);
        }

        [Fact]
        public void EtimProductsBecomeFamilyContainers()
        {
            IDatabaseConnection catalog = Catalog;
            Product product = new Product { ProductClassID = "EC010367", Productcode = "P-1", ManufacturerGLN = "8711111111111", Features = new List<ProductFeature>() };
            FamilyContainerConverter converter = new FamilyContainerConverter();

            // The second product's class EC000000 has no ET01 mapping and is left out, so only one
            // container comes back.
            FamilyContainerCollection containers = converter.GetFamilyContainers(new List<Product> { product, new Product { ProductClassID = "EC000000", Features = new List<ProductFeature>() } });

            FamilyContainer container = Assert.Single(containers);
            Assert.Equal("PVC Bocht 45", container.FamilyName);
            Assert.Equal("EC010367", container.EtimClassId);
        }

        [Fact]
        public async System.Threading.Tasks.Task MidenoRouteTakesTheEtimProductElseTheCatalogue()
        {
            FamilyContainerConverter converter = new FamilyContainerConverter();
            Part part = GetPart("B45-110");

            // Without an EtimProduct the part goes through the catalogue, so no ETIM class is set.
            FamilyContainer fromCatalogue = await converter.GetMIDENOFamilyContainerASync(Catalog.DatabaseConnection.ConnectionString, part);
            Assert.Null(fromCatalogue.EtimClassId);
            Assert.True(fromCatalogue.IsFitting);

            // Giving the part an ETIM product switches the route: the container now carries its
            // class and the family mapped to EC010367.
            part.EtimProduct = new Product { ProductClassID = "EC010367", Productcode = "B45-110", Features = new List<ProductFeature>() };
            FamilyContainer fromEtim = await converter.GetMIDENOFamilyContainerASync(Catalog.DatabaseConnection.ConnectionString, part);
            Assert.Equal("EC010367", fromEtim.EtimClassId);
            Assert.Equal("PVC Bocht 45", fromEtim.FamilyName);

            // A null part gives null, with "Part is empty" in ErrorMessage.
            Assert.Null(await converter.GetMIDENOFamilyContainerASync("", null));
            Assert.Contains("Part is empty", converter.ErrorMessage);
        }
    }
}
