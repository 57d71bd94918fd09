/*
 * Round-trips catalogue parts through XData and XML, and writes part data into family parameters,
 * symbol parameters and an extensible-storage entity. Each round-trip test wraps a part in
 * PartXData, turns its XData into an XmlDocument, parses that back, and loads the result into an
 * empty PartXData through StoreXData before asserting on read.Part. Most tests start from the
 * catalogue elbow returned by GetElbow. The "catalogue" collection keeps xUnit from running these
 * tests in parallel with other tests of that collection.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using GARDENIA.Flexline.XData;
using Obsatia.Technics.Catalog;
using RalneFen.Revit20xx;
using RalneFen.Tests.ObsatiaTechnicsCatalog;
using Xunit;
using Document = Autodesk.Revit.DB.Document;
using Part = Obsatia.Technics.Catalog.Part;

namespace RalneFen.Tests.GARDENIAFlexlineXData
{
    /// <summary>A catalogue part as XData/XML and as family and symbol parameters on stand-in elements.</summary>
    [Collection("catalogue")]
    public class PartXDataTests
    {
        public PartXDataTests()
        {
            // xUnit creates a new instance for each test, so this sets the Revit version from a
            // fresh Application before every test body runs.
            RvtVersion.SetRevitVersion(new Autodesk.Revit.ApplicationServices.Application().VersionNumber);
        }

        /// <summary>
        /// Fetches article B110 of manufacturer WAVIN from the shared test catalogue. The
        /// assertions below expect this part to have subtype B90, two connectors with connector 2
        /// at diameter 110, and display parameter HOH at 150.
        /// </summary>
        private static Part GetElbow()
        {
            PartController controller = new PartController(CatalogTestDatabase.Catalog);
            Part part = controller.GetPart(new ManufacturerArticle { ManufacturerCode = "WAVIN", ArticleNumber = "B110" });
            // The display parameters are added before serialising because the first test reads HOH
            // back from the round-tripped part.
            controller.AddDisplayParameters(part);
            return part;
        }

        [Fact]
        public void PartWrittenToXmlIsReadBack()
        {
            Part part = GetElbow();

            // The part goes from XData to XML and back, so every assertion below checks a value
            // that survived both conversions, not the original object.
            System.Xml.XmlDocument xml = XMLParser.ToXML(new PartXData(part).ToXData());
            PartXData read = new PartXData();
            read.StoreXData(XMLParser.ToXData(xml));

            Assert.Equal("B110", read.Part.ArticleNr);
            Assert.Equal("B90", read.Part.SubType.Code);
            Assert.Equal(2, read.Part.GetConnectors().Count);
            Assert.Equal(110, read.Part.GetConnector(2).Diameter);
            Assert.Equal(150, read.Part.GetDisplayParameter("HOH").DoubleValue);
        }

        [Fact]
        public void PumpWrittenToXmlIsReadBackAsAPump()
        {
            Part elbow = GetElbow();
            // The pump copies the elbow's classification fields and adds values only a pump has.
            // The IsType check below shows whether the read-back keeps the derived type rather
            // than a plain Part.
            Pump pump = new Pump
            {
                ArticleNr = "P25", Domain = elbow.Domain, Interpretation = elbow.Interpretation, Manufacturer = elbow.Manufacturer,
                Material = elbow.Material, SubType = elbow.SubType, NodeImplementation = elbow.NodeImplementation, Type = elbow.Type,
                PressureIncrement = elbow.PressureIncrement, FiguurNr = "F1", PompType = "Circulator", Debiet = 1.5, Opvoerhoogte = 6
            };

            System.Xml.XmlDocument xml = XMLParser.ToXML(new PartXData(pump).ToXData());
            PartXData read = new PartXData();
            read.StoreXData(XMLParser.ToXData(xml));

            Pump readPump = Assert.IsType<Pump>(read.Part);
            Assert.Equal("P25", readPump.ArticleNr);
            Assert.Equal("Circulator", readPump.PompType);
            Assert.Equal(1.5, readPump.Debiet);
            Assert.Equal(6, readPump.Opvoerhoogte);
        }

        [Fact]
        public void BlocksWrittenToXmlAreReadBack()
        {
            Part part = GetElbow();
            // Display3D is left unset here, and the read-back is expected to report it false.
            part.AddBlock(new Block { Code = "B1", Display2D = true, Schematic = true, DwgName = "b110", DwgPath = "blocks" });

            System.Xml.XmlDocument xml = XMLParser.ToXML(new PartXData(part).ToXData());
            PartXData read = new PartXData();
            read.StoreXData(XMLParser.ToXData(xml));

            Block block = read.Part.GetBlock("B1");
            Assert.NotNull(block);
            Assert.True(block.Display2D);
            Assert.True(block.Schematic);
            Assert.False(block.Display3D);
            Assert.Equal("b110", block.DwgName);
            Assert.Equal("blocks", block.DwgPath);
        }

        [Fact]
        public void LightPartIsWrittenWithItsAnnotationParameters()
        {
            // The light part is built directly rather than taken from the catalogue, and it
            // carries one Double annotation parameter, LS = 2.5, that must survive the round-trip.
            LWPart lightPart = new LWPart { ArticleNr = "L42", ShortDescription = "Light part", ManufacturerCode = "WAVIN" };
            lightPart.AnnotationParameterCollection.Add(new AnnotationParameter("LS", Obsatia.Technics.Catalog.ParameterType.Double, 2.5));

            System.Xml.XmlDocument xml = XMLParser.ToXML(new PartXData(lightPart).ToXData());
            PartXData read = new PartXData();
            read.StoreXData(XMLParser.ToXData(xml));

            Assert.Equal("L42", read.Part.ArticleNr);
            AnnotationParameter length = read.Part.GetAnnotationParameter("LS");
            Assert.NotNull(length);
            Assert.Equal(2.5, length.DoubleValue);
        }

        [Fact]
        public void LegacyXDataDoublesWithADecimalPointReadTheSameUnderADutchCulture()
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            // The XML is written by hand with doubles that use a decimal point. Under nl-NL the
            // decimal separator is a comma, so a culture-dependent parse would not give 22.5. The
            // test expects 22.5 and {0.5, 110} anyway.
            xml.LoadXml("<XData><GARDENIA.Flexline.Part><item name=\"Angle\" type=\"Double\">22.5</item>"
                + "<item name=\"Sizes\" type=\"Double[]\"><v>0.5</v><v>110</v></item></GARDENIA.Flexline.Part></XData>");
            // The thread culture is saved and restored in finally, so later tests on this thread
            // do not run under nl-NL even if an assertion fails.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("nl-NL");
                XMLData xData = XMLParser.ToXData(xml.DocumentElement);

                XDataGroup group = xData.Item("GARDENIA.Flexline.Part");
                Assert.Equal(22.5, group.Item("Angle")._valueData);
                Assert.Equal(new[] { 0.5, 110 }, group.Item("Sizes")._valueData);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PartIsWrittenAsFamilyAndSymbolParameters()
        {
            Autodesk.Revit.ApplicationServices.Application app = new Autodesk.Revit.ApplicationServices.Application();
            // The group and definition are created only when absent, so a shared file left in the
            // temp folder by an earlier run is reused rather than duplicated.
            app.SharedParametersFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t042_shared.txt");
            DefinitionFile sharedFile = app.OpenSharedParameterFile();
            if (sharedFile.Groups.get_Item("800_CGA_Family") == null)
                sharedFile.Groups.Create("800_CGA_Family").Definitions.Create(new ExternalDefinitionCreationOptions("subtype", SpecTypeId.String.Text));
            ExternalDefinition subtype = (ExternalDefinition)sharedFile.Groups.get_Item("800_CGA_Family").Definitions.get_Item("subtype");
            // SPDefinitionFile gives the writer the shared file that holds the subtype definition
            // it adds to the family.
            PartXData partXData = new PartXData(GetElbow()) { SPDefinitionFile = sharedFile };

            // the family: the shared parameter is added, the built-in model parameter written
            Document family = new Document("Bocht", true, app);
            // The built-in model parameter is added before Write, and the test expects Write to
            // fill it with the same "Bocht 90" it puts in subtype.
            FamilyParameter model = family.FamilyManager.AddBuiltInParameter(BuiltInParameter.ALL_MODEL_MODEL, SpecTypeId.String.Text, false);
            using (Transaction t = new Transaction(family, "xdata"))
            {
                t.Start();
                new PartXDataController(app, family).Write(partXData);
                t.Commit();
            }
            FamilyParameter familySubtype = family.FamilyManager.get_Parameter(subtype.GUID);
            Assert.Equal("Bocht 90", family.FamilyManager.CurrentType.AsString(familySubtype));
            Assert.Equal("Bocht 90", family.FamilyManager.CurrentType.AsString(model));

            // the symbol in a project: only the parameters it has are written
            Document project = new Document("Project", false, app);
            // The symbol gets only the subtype parameter; the Null check on "uitvoering" shows
            // Write adds no parameter the symbol lacks.
            FamilySymbol symbol = project.AddElement(new FamilySymbol { Name = "B110" });
            symbol.AddParameter(new Parameter(subtype));
            using (Transaction t = new Transaction(project, "xdata"))
            {
                t.Start();
                new PartXDataSymbolController(app, symbol).Write(partXData);
                t.Commit();
            }
            Assert.Equal("Bocht 90", symbol.get_Parameter(subtype.GUID).AsString());
            Assert.Null(symbol.LookupParameter("uitvoering"));
        }

        [Fact]
        public void StoredEntityIsUpdatedOnTheElement()
        {
            Document doc = new Document();
            Element element = doc.AddElement(new Element());
            // The same element is written twice and both calls must report success. Reading back
            // P-2 shows the second call replaced the stored entity.
            PartXDataController controller = new PartXDataController(doc.Application, null);
            using (Transaction t = new Transaction(doc, "etim"))
            {
                t.Start();
                Assert.True(controller.SetEtimProductData(element, new RalneFen.Definitions.Product { Productcode = "P-1" }));
                Assert.True(controller.SetEtimProductData(element, new RalneFen.Definitions.Product { Productcode = "P-2" }));
                t.Commit();
            }
            // The schema is found by its fixed GUID. Its "etimproduct" field holds the product as
            // a JSON string, which ToEtimProduct parses.
            Schema schema = Schema.Lookup(new System.Guid("7d726257-0002-49e6-9d83-4a598c6c7b1a"));
            string json = element.GetEntity(schema).Get<string>(schema.GetField("etimproduct"));
            Assert.Equal("P-2", XMLParser.ToEtimProduct(json).Productcode);
        }
    }
}
