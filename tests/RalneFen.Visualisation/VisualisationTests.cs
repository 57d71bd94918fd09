/*
 * Builds Revit family geometry for catalogue parts. VisualController turns a part into a family
 * and names it from its blocks. BlockComposer3d opens a family document from a template and adds
 * cylinders, boxes and imported dwg blocks to it. The constructor sets the Revit version, makes a
 * folder with the expected template, and registers a project whose family template path points
 * there. GetSymbolPart writes a small dwg file and returns a valve part with one block pointing at
 * it.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Obsatia.Technics.Catalog;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using RalneFen.RevitLayer;
using RalneFen.Util;
using RalneFen.Visualisation;
using Xunit;
using Document = Autodesk.Revit.DB.Document;
using Part = Obsatia.Technics.Catalog.Part;

namespace RalneFen.Tests.RalneFenVisualisation
{
    /// <summary>Family geometry for a catalogue part, on a stand-in project with a template folder.</summary>
    [Collection("RevitLayerGlobal")]
    public class VisualisationTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder and
        /// document.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "t019_" + Guid.NewGuid().ToString("N"));
        private readonly UIDocument m_uiDocument;

        public VisualisationTests()
        {
            RvtVersion.SetRevitVersion(new Autodesk.Revit.ApplicationServices.Application().VersionNumber);
            Directory.CreateDirectory(m_folder);
            // the template the symbol visual asks for (name + the TemplateExtension resource)
            File.WriteAllText(Path.Combine(m_folder, "Metric Mechanical EquipmentTM"), "");
            Document project = new Document("Project");
            // The composer and controller look up templates here, so the empty template file
            // written above is the one found.
            project.Application.FamilyTemplatePath = m_folder;
            UIApplication uiApplication = new UIApplication(project.Application) { ActiveUIDocument = new UIDocument(project) };
            m_uiDocument = uiApplication.ActiveUIDocument;
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApplication));
        }

        /// <summary>A valve drawn from one dwg block; the block path carries a drive colon, as the catalogue gives it.</summary>
        private Part GetSymbolPart(string blockCode, bool custom)
        {
            string dwgFolder = Path.Combine(m_folder, "D:");
            File.WriteAllText(dwgFolder + "\\" + blockCode + ".dwg", "dwg");
            Part part = new Part { ArticleNr = "V-1", ShortDescription = "Valve", SizeDescription = "DN50", DisplayApplication = "C#", DisplayModule = "Valve", UseBlock = true };
            // Both display flags are set, so the same block can serve the coarse and the fine
            // drawing. IsCustomBlock decides whether the family is named by the block code.
            part.AddBlock(new Block { Code = blockCode, DwgName = blockCode + ".dwg", DwgPath = dwgFolder, IsFullPath = true, Display1D = true, Display3D = true, IsCustomBlock = custom });
            return part;
        }

        [Fact]
        public void SymbolPartBecomesALoadedFamilyWithItsDrawing()
        {
            FamilyContainer container = new FamilyContainer { FamilyName = "ValveSymbol" };
            Element element;
            using (RvtTransaction main = new RvtTransaction(m_uiDocument.Document, "place", true))
            {
                main.Start();
                // The controller works inside the outer transaction it is given, which stays open
                // until Make3d returns.
                VisualController controller = new VisualController(main, m_uiDocument) { VisualisationMode = RalneFen.Visualisation.VisualisationMode.fine };
                element = controller.Make3d(GetSymbolPart("VALVE", false), null, container);
                main.Commit();
            }

            FamilySymbol symbol = Assert.IsType<FamilySymbol>(element);
            // The family name is the fixed prefix plus the container's FamilyName. The type name
            // is the part's short and size descriptions, lower-cased: "Valve" and "DN50" give
            // "valve dn50".
            Assert.Equal("NLRS_5-_ME_UN_ValveSymbol", symbol.Family.Name);
            Assert.Equal("valve dn50", symbol.Name);
        }

        private class CoarseSymbol : Symbol
        {
            /// <summary>
            /// Exposes the protected Compose1d so the coarse drawing can be called directly.
            /// </summary>
            public void Coarse(BlockComposer3d composer) => Compose1d(composer);
        }

        [Fact]
        public void CoarseBlockWithADrivePathNotYetFlaggedFullIsDrawnFromThatPath()
        {
            Part part = GetSymbolPart("VALVE", false);
            // With IsFullPath cleared, the block must still be read from DwgPath because that path
            // carries a drive colon, which gives exactly one import instance.
            part.GetBlocks()[0].IsFullPath = false;
            BlockComposer3d composer = new BlockComposer3d(m_uiDocument, "Box", "Metric Mechanical Equipment", "box");
            using (Transaction t = new Transaction(composer.FamilyDocument, "compose"))
            {
                t.Start();
                // initComposeBase runs inside the transaction, before any geometry is added.
                composer.initComposeBase("box");
                new CoarseSymbol { Part = part }.Coarse(composer);
                t.Commit();
            }
            Assert.Single(new FilteredElementCollector(composer.FamilyDocument).OfClass(typeof(ImportInstance)).ToElements());
        }

        [Fact]
        public void BlockNameComesFromTheBlocks()
        {
            VisualController controller = new VisualController(null, m_uiDocument);

            string name = controller.GetBlockName3d(GetSymbolPart("VALVE", false), null);
            // Without a custom block the name starts with the prefix and "Symbol" and then depends
            // on the blocks: the same part gives the same name, and a different block code gives a
            // different one.
            Assert.StartsWith("NLRS_5-_ME_UN_Symbol", name);
            Assert.Equal(name, controller.GetBlockName3d(GetSymbolPart("VALVE", false), null));
            Assert.NotEqual(name, controller.GetBlockName3d(GetSymbolPart("PUMP", false), null));
            // a single custom block names the family by its code
            Assert.Equal("NLRS_5-_ME_UN_PUMP", controller.GetBlockName3d(GetSymbolPart("PUMP", true), null));
            // only C# display modules are drawn here
            Part other = GetSymbolPart("VALVE", false);
            other.DisplayApplication = "LISP";
            Assert.Equal("", controller.GetBlockName3d(other, null));
            // a display module with no visual class in this part draws nothing either
            other.DisplayApplication = "C#";
            other.UseBlock = false;
            Assert.Equal("", controller.GetBlockName3d(other, null));
            // no part: the error is shown and nothing is drawn
            Assert.Equal("", controller.GetBlockName3d(null, null));
            Assert.Null(controller.Make3d(null, null, new FamilyContainer()));
        }

        [Fact]
        public void ComposerBuildsFormsInTheFamilyDocument()
        {
            // Opens a new family document from the "Metric Mechanical Equipment" template found in
            // the test folder.
            BlockComposer3d composer = new BlockComposer3d(m_uiDocument, "Box", "Metric Mechanical Equipment", "box");
            {
                Document family = composer.FamilyDocument;
                using (Transaction t = new Transaction(family, "compose"))
                {
                    t.Start();
                    composer.initComposeBase("box");
                    // The first argument is 50 and the axis runs from (0,0,0) to (0,0,1000). The
                    // box starts at the origin along x with sizes 200, 100 and 50.
                    composer.AddCylinder(50, new double[] { 0, 0, 0 }, new double[] { 0, 0, 1000 });
                    composer.AddBox(new double[] { 0, 0, 0 }, new double[] { 1, 0, 0 }, 200, 100, 50);
                    composer.AddBlock("VALVE", GetSymbolPart("VALVE", false).GetBlocks()[0].DwgPath + "\\VALVE.dwg", Transform.Identity);
                    t.Commit();
                }
                GenericForm[] forms = new FilteredElementCollector(family).OfClass(typeof(GenericForm)).Cast<GenericForm>().ToArray();
                // Only the cylinder and the box are forms. The dwg block becomes an import
                // instance and is counted separately.
                Assert.Equal(2, forms.Length);
                Extrusion cylinder = Assert.IsType<Extrusion>(forms[0]);
                // Converting EndOffset with F2m gives back the 1000 of the axis end point, to six
                // decimals.
                Assert.Equal(1000, Util.Util.F2m(cylinder.EndOffset), 6);
                Assert.EndsWith("VALVE.dwg", Assert.Single(new FilteredElementCollector(family).OfClass(typeof(ImportInstance)).ToElements()).Name);
            }
        }
    }
}
