/*
 * Covers FamilyContainerHelper and FamilyUtils with documents built in memory, files under a new
 * temp root, and the process-wide settings in Global and RevitLayerGlobal. Because those settings
 * are shared, the class sits in the RevitLayerGlobal collection, and xUnit does not run its tests
 * in parallel with the others in that collection. The loading test wires a local web service, a
 * family document registered under the temp folder and a lookup CSV together. It then checks the
 * symbol, the values kept for instances, the size table and the table version parameter. The other
 * tests cover skipped connector sizes, reloading a family kept outside the temp folder, and a text
 * that is not a number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.RevitLayer;
using RalneFen.Stubs.WebService;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>A catalogue product's family, served by the web stand-in, loaded with its parameters and lookup table.</summary>
    [Collection("RevitLayerGlobal")]
    public class FamilyContainerTests
    {
        [Fact]
        public void LoadsACatalogueProductWithItsParametersAndLookupTable()
        {
            string root = Path.Combine(Path.GetTempPath(), "r4_" + Guid.NewGuid().ToString("N"));
            // The blob folder ends in 2022, the version set below, so the served file is found
            // only if the path's version placeholder resolves to that version.
            string blob = Path.Combine(root, "data", "blob", "ralnefen2014", "uobcdc", "2022");
            Directory.CreateDirectory(blob);
            // The file only has to exist in order to be served. The document it stands for is
            // registered separately further down.
            File.WriteAllText(Path.Combine(blob, "Bend.rfa"), "family");
            // the configuration's Main folder, where the add-in keeps its shared parameter file
            Global.ConfigPath = root;
            Directory.CreateDirectory(Path.Combine(root, "Main"));
            RalneFen.Revit20xx.RvtVersion.SetRevitVersion("2022");
            Global.tempPath = Path.Combine(root, "temp");
            Global.LookUpTableLocation = Path.Combine(root, "lookups");
            Directory.CreateDirectory(Global.tempPath);
            Directory.CreateDirectory(Path.Combine(Global.LookUpTableLocation, "Pipe"));
            // The header cells follow Revit's size table form of name##type##unit, and there is
            // one row: DN 54, D 54. The file name matches the container's LookupTableName.
            File.WriteAllText(Path.Combine(Global.LookUpTableLocation, "Pipe", "BendSizes.csv"), "DN##length##millimeters,D##length##millimeters\n54,54\n");

            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            doc.Application.SharedParametersFilename = Path.Combine(root, "shared.txt");
            // Sets the shared RevitObject for this test's document. Each test in the collection
            // sets its own before it calls the helpers.
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            // What the served Bend.rfa holds once it is downloaded: a pipe fitting with one type.
            Document bendFile = new Document("Bend.rfa", true, doc.Application) { OwnerFamily = new Family { Name = "Bend", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeFitting) } };
            bendFile.FamilyManager.NewType("XPress 54");
            // The document is registered under the temp path, where the downloaded copy is
            // expected to be opened from.
            doc.Application.RegisterDocument(Path.Combine(Global.tempPath, "Bend.rfa"), bendFile);
            FamilyContainer bend = new FamilyContainer
            {
                FamilyName = "Bend",
                TypeName = "XPress 54",
                IsFitting = true,
                LookupTableName = "BendSizes",
                ParameterValues = new Dictionary<string, string> { { "Description", "Bend 90 XPress" } },
            };

            // The service serves files below root/data, so the blob URL maps onto the folder made
            // above. Disposing the service ends it after the checks.
            using (WebServiceServer server = StandIns.StartWebService(Path.Combine(root, "data")))
            {
                Global.BlobSettings.MIDENOBlob = server.BaseUrl + "blob/ralnefen2014/uobcdc/";
                bend.Path = Global.BlobSettings.MIDENOBlob + "%rvtversion%/";
                FamilySymbol symbol;
                using (Transaction t = new Transaction(doc, "load"))
                {
                    t.Start();
                    // The two false flags and the reload list are not checked here.
                    symbol = FamilyContainerHelper.LoadFamilySymbol(doc, bend, out IList<string> reload, false, false);
                    t.Commit();
                }

                Assert.NotNull(symbol);
                Assert.Equal("Bend", symbol.Family.Name);
                Assert.Equal("XPress 54", symbol.Name);
                Assert.True(symbol.IsActive);
                // The type exists already: the values are kept for its instances.
                Assert.Equal("Bend 90 XPress", bend.InstanceParameterValues["Description"]);
                // The size table is expected under the container's LookupTableName, BendSizes.
                Assert.True(FamilySizeTableManager.GetFamilySizeTableManager(doc, symbol.Family.Id).HasSizeTable("BendSizes"));
                // Only a non-empty value is checked, since the version text is not known in
                // advance.
                Assert.False(string.IsNullOrEmpty(symbol.LookupParameter("lookuptableversion").AsString()));
            }
        }

        [Fact]
        public void KeepsTheDrawnDuctSizesOfAFittingWhenConnectorDimensionsAreSkipped()
        {
            Document doc = new Document("Building");
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            FamilyInstance fitting = doc.AddElement(new FamilyInstance { Name = "Duct bend" });
            // The container holds 200 for this parameter, while the model is about to hold 250.
            Parameter diameter = fitting.AddParameter(new Parameter(new InternalDefinition("con 1_DN Duct", SpecTypeId.String.Text)));
            Parameter description = fitting.AddParameter(new Parameter(new InternalDefinition("Description", SpecTypeId.String.Text)));
            FamilyContainer bend = new FamilyContainer
            {
                FamilyName = "Duct bend",
                ParameterValues = new Dictionary<string, string> { { "con 1_DN Duct", "200" }, { "Description", "Bend 90" } },
            };

            using (Transaction t = new Transaction(doc, "set"))
            {
                t.Start();
                // the size drawn in the model
                diameter.Set("250");
                // The true argument is the skip flag named in the test. Description is still
                // expected to be written.
                FamilyContainerHelper.SetInstanceParameters(fitting, bend, true);
                t.Commit();
            }

            // The drawn 250 stays and the container's 200 is not applied, while Description takes
            // the container's value.
            Assert.Equal("250", diameter.AsString());
            Assert.Equal("Bend 90", description.AsString());
        }

        [Fact]
        public void ReloadsAFamilyFileOutsideTheTempFolderWithTheProjectsLookupTable()
        {
            string root = Path.Combine(Path.GetTempPath(), "r4_" + Guid.NewGuid().ToString("N"));
            Global.tempPath = Path.Combine(root, "temp");
            Directory.CreateDirectory(Global.tempPath);
            // the changed family file, in a library folder of its own; the temp folder holds no copy
            string valveFile = Path.Combine(root, "library", "Valve.rfa");
            Directory.CreateDirectory(Path.GetDirectoryName(valveFile));
            File.WriteAllText(valveFile, "family");
            // The CSV also lies outside the temp folder. It is imported into the project's size
            // table for the Valve family before the reload.
            string sizes = Path.Combine(root, "ValveSizes.csv");
            File.WriteAllText(sizes, "DN##length##millimeters,D##length##millimeters\n15,15\n");

            Document doc = new Document("Building");
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            Family valve = doc.AddElement(new Family { Name = "Valve" });
            using (Transaction t = new Transaction(doc, "lookups"))
            {
                t.Start();
                FamilySizeTableManager.CreateFamilySizeTableManager(doc, valve.Id);
                FamilySizeTableManager.GetFamilySizeTableManager(doc, valve.Id).ImportSizeTable(doc, sizes, new FamilySizeTableErrorInfo());
                t.Commit();
            }

            // The returned list is expected to hold exactly the one path passed in.
            IList<string> reloaded = FamilyUtils.ReLoadFamiliesAndNestedWithLookups(new List<string> { valveFile });

            Assert.Equal(new[] { valveFile }, reloaded);
        }

        [Fact]
        public void AContainerValueThatIsNoNumberLeavesALengthAsItWas()
        {
            RalneFen.Revit20xx.RvtVersion.SetRevitVersion("2022");
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            FamilyInstance basin = doc.AddElement(new FamilyInstance { Name = "Basin" });
            Parameter height;
            bool set;
            using (Transaction t = new Transaction(doc, "values"))
            {
                t.Start();
                height = basin.AddParameter(new Parameter(new InternalDefinition("Hoogte", SpecTypeId.Length)));
                // 850 mm stored in feet, the internal unit: 850 / 304.8.
                height.Set(850 / 304.8);
                // the catalogue gives no height for this product
                set = FamilyContainerHelper.SetParameters(basin, new Dictionary<string, string> { { "Hoogte", "n.v.t." } });
                t.Commit();
            }

            // The call reports false when the text cannot be read as a number, and the length
            // stays at 850 mm, compared to six decimals.
            Assert.False(set);
            Assert.Equal(850, height.AsDouble() * 304.8, 6);
        }
    }
}
