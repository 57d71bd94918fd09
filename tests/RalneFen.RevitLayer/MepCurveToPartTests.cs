/*
 * Checks how a pipe drawn in a model becomes a catalogue part, and how pipe type names and MEP
 * system type names map to pipe system codes through the Pipetypes.xml and MepSystemTypes.xml
 * files. Each test first writes those files into a fresh configuration folder through
 * ContentFolder. It then builds a document with Building, which also registers the session in
 * RevitLayerGlobal. Only after both steps does it call RvtInterface or PipeTypeController, because
 * both read that shared state. Global.ConfigPath and the registered session are static, which is
 * why the class joins the shared "RevitLayerGlobal" test collection.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Obsatia.Technics.Catalog;
using PipeSystem = Obsatia.Technics.Catalog.Preferences.PipeSystem;
using PipeType = Autodesk.Revit.DB.Plumbing.PipeType;
using Part = Obsatia.Technics.Catalog.Part;
using Connector = Obsatia.Technics.Catalog.Connector;
using PipeTypeController = RalneFen.RevitLayer.PipeTypeController;
using RalneFen.General;
using RalneFen.RevitLayer;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>A pipe in the model turned into a catalogue part, with the pipe system its type maps to.</summary>
    [Collection("RevitLayerGlobal")]
    public class MepCurveToPartTests
    {
        private static string ContentFolder()
        {
            // A new folder name on every call keeps each test's XML files apart, since
            // Global.ConfigPath is static and one test's files would otherwise be read by the
            // next.
            Global.ConfigPath = Path.Combine(Path.GetTempPath(), "r10_" + Guid.NewGuid().ToString("N"));
            string content = Path.Combine(Global.ConfigPath, "Content");
            Directory.CreateDirectory(content);
            // The type name is written in lower case ("xpress rvs") while the model type is
            // "XPress RVS", so a passing lookup shows the name match ignores case.
            File.WriteAllText(Path.Combine(content, "Pipetypes.xml"),
                "<RalneFen><PipeTypes><PipeType name=\"xpress rvs\"><Pipesystem code=\"XPRVS\">XPress stainless</Pipesystem></PipeType></PipeTypes></RalneFen>");
            // Maps the system type "Domestic Cold Water" to pipe definition code "DW", which the
            // pipe system found for a pipe reports as its parent code.
            File.WriteAllText(Path.Combine(content, "MepSystemTypes.xml"),
                "<RalneFen><MepSystemTypes><MepSystemType name=\"Domestic Cold Water\"><PipeDefinition code=\"DW\" /></MepSystemType></MepSystemTypes></RalneFen>");
            return content;
        }

        private static Document Building()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            // Registers this document's application as the current session; the layer's static
            // helpers read the document from it, so this must run before any of them.
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            return doc;
        }

        [Fact]
        public void TurnsAPipeIntoACataloguePart()
        {
            ContentFolder();
            Document doc = Building();
            PipeType xpress = doc.AddElement(new PipeType { Name = "XPress RVS" });
            PipingSystemType coldWater = doc.AddElement(new PipingSystemType { Name = "Domestic Cold Water" });
            Pipe pipe;
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                // Draws a pipe of type XPress RVS in the cold water system, from the origin along
                // X, with both the end point and the diameter passed through
                // RalneFen.Util.Util.m2F.
                pipe = Pipe.Create(doc, coldWater.Id, xpress.Id, ElementId.InvalidElementId, XYZ.Zero, new XYZ(RalneFen.Util.Util.m2F(1000), 0, 0));
                pipe.Diameter = RalneFen.Util.Util.m2F(54);
                t.Commit();
            }

            // Returns the part built from the pipe and, through the out parameter, the pipe system
            // its type name resolves to in Pipetypes.xml.
            Part part = RvtInterface.MepCurve2Part(doc, pipe.Id, out PipeSystem pipeSystem);

            // The part is built from the model element, not read from the catalogue database, and
            // shows in the pipe display module.
            Assert.False(part.IsDBPart);
            Assert.Equal("Pipe", part.DisplayModule);
            Assert.Equal("XPRVS", pipeSystem.Code);
            Assert.Equal("DW", pipeSystem.Parent.Code);
            Connector[] ends = part.GetConnectors().Cast<Connector>().ToArray();
            Assert.Equal(2, ends.Length);
            // Both ends report diameter 54 and lie 1000 apart along X, so the values given to m2F
            // come back unchanged to six decimals.
            Assert.All(ends, c => Assert.Equal(54, c.Dimension.Diameter, 6));
            Assert.Equal(1000, ends[1].Position[0] - ends[0].Position[0], 6);

            // A pipe type is not a pipe curve, so the call returns null and also sets the out pipe
            // system to null.
            Assert.Null(RvtInterface.MepCurve2Part(doc, xpress.Id, out pipeSystem));
            Assert.Null(pipeSystem);
        }

        [Fact]
        public void APipeTypeMappedToAPipeSystemIsReadBackFromTheFile()
        {
            ContentFolder();
            // Writes a new mapping from pipe type "Mapress Steel" to code "MPS" into Pipetypes.xml
            // and reports success.
            Assert.True(PipeTypeController.GetInstance(Building()).UpdatePipeTypeInFile("Mapress Steel", "MPS", "Mapress steel"));

            // A new document reads the mapping from the file again.
            PipeTypeController controller = PipeTypeController.GetInstance(Building());
            // The controller for a second document reads the file again and finds the new entry by
            // an upper-case name, while the entry already in the file still resolves.
            Assert.Equal("MPS", controller.GetPipeSystemCodeForPipeType("MAPRESS STEEL", new ShapeDimension(54, 0, 0, 0)));
            Assert.Equal("XPRVS", controller.GetPipeSystemCodeForPipeType("XPress RVS", new ShapeDimension(54, 0, 0, 0)));
        }

        [Fact]
        public void ADuctTypeNamedWithCapitalsInTheFileFindsItsPipeSystem()
        {
            string content = ContentFolder();
            File.WriteAllText(Path.Combine(content, "Pipetypes.xml"),
                "<RalneFen><PipeTypes /><DuctTypes><DuctType name=\"Kanaal Rond\"><Pipesystem code=\"LTA\">Luchttoevoer</Pipesystem></DuctType></DuctTypes></RalneFen>");

            PipeTypeController controller = PipeTypeController.GetInstance(Building());
            // Duct types are read from their own DuctTypes section of the file, and the mixed-case
            // name "Kanaal Rond" is found.
            Assert.Equal("LTA", controller.GetPipeSystemCodeForPipeType("Kanaal Rond", new ShapeDimension(250, 0, 0, 0)));
        }

        [Fact]
        public void AMepSystemTypeMappedOnAFreshControllerIsSavedAndReadBack()
        {
            ContentFolder();
            // Writing a system type mapping works on a controller whose document has no such
            // system type yet.
            Assert.True(PipeTypeController.GetInstance(Building()).UpdateMepSystemTypeInFile("Domestic Hot Water", "DH"));

            Document doc = Building();
            PipingSystemType hotWater = doc.AddElement(new PipingSystemType { Name = "Domestic Hot Water" });
            // A later controller finds "DH" for a system type created with the saved name.
            Assert.Equal("DH", PipeTypeController.GetInstance(doc).GetPipeDefForMepSystemType(hotWater));
        }
    }
}
