/*
 * Drives the family DWG export against an in-memory Revit document. The first test places one
 * instance of a two-type family and sets the selection, template folder, temp path and the
 * registry folder the command starts in. It then runs the command with every dialog answered OK
 * and expects one .dwg per type and no error log. The other tests call
 * DWGExporter.ExportFamilyInstance directly on hand-made instances. They cover a missing template,
 * an instance without solids, and an instance placed along a line rather than at a point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using RalneFen.UI;
using RalneFen.WinRegistry;
using Xunit;
using Form = System.Windows.Forms.Form;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.Tests.RalneFenUI
{
    /// <summary>Family DWG export: each type of the selected instances' families written to a .dwg through a family document.</summary>
    [Collection("RevitLayerGlobal")]
    public class FamilyDwgExportTests
    {
        [Fact]
        public void ExportsEveryTypeOfTheSelectedInstancesFamily()
        {
            // A fresh GUID-named folder per run, so files left by earlier runs cannot satisfy the
            // assertions.
            string root = Path.Combine(Path.GetTempPath(), "r11dwg_" + Guid.NewGuid().ToString("N"));
            string output = Directory.CreateDirectory(Path.Combine(root, "dwg")).FullName;
            Directory.CreateDirectory(Path.Combine(root, "templates"));
            // The exporter looks for this template by name under FamilyTemplatePath; the second
            // test shows it failing with this name in its error when the file is absent.
            File.WriteAllText(Path.Combine(root, "templates", "Metric Electrical Equipment.rft"), "template");
            // The error log ErrorCreatingDWG.txt is looked for under this temp path at the end, so
            // the path must point inside this run's folder.
            RalneFen.General.Global.tempPath = root;

            Document doc = new Document("Building");
            doc.Application.FamilyTemplatePath = Path.Combine(root, "templates");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            Family basin = doc.AddElement(new Family { Name = "Basin", Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures) });
            // Both types share one solid body; even an empty solid is enough for the export,
            // whereas an empty geometry list makes it fail.
            var body = new List<GeometryObject> { new Solid(new Face[0]) };
            FamilySymbol small = doc.AddElement(new FamilySymbol { Name = "600", Family = basin, Category = basin.Category, Geometry = body });
            doc.AddElement(new FamilySymbol { Name = "700", Family = basin, Category = basin.Category, Geometry = body });
            FamilyInstance placed;
            using (var t = new Transaction(doc, "place"))
            {
                t.Start();
                // A type is activated before instances of it are created, inside a started
                // transaction so the document change is allowed.
                small.Activate();
                placed = doc.Create.NewFamilyInstance(XYZ.Zero, small, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                t.Commit();
            }

            using (var mainWindow = new Form())
            {
                var uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc), MainWindowHandle = mainWindow.Handle };
                RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
                // Only the placed instance is selected, yet both types of its family are expected
                // in the output.
                uiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { placed.Id });
                DalrivikRegistry.SetRegValue(@"Forms\PathSelection", "ExportFamilies", output);

                // OK on each dialog the command opens: the folder prompt (which keeps the folder it opened on) and the summary
                Result result = Result.Failed;
                // Answer runs the command and dismisses each dialog it opens with OK; result
                // starts as Failed, so the assertion fails if the command never assigns it.
                GalritraClientFramework.Dialogs.Answer(DialogResult.OK, () => result = UIIOHelper.ExportFamilies());

                Assert.Equal(Result.Succeeded, result);
            }
            // Each file is named family, underscore, type; the names are sorted so the assertion
            // does not depend on export order.
            Assert.Equal(new[] { "Basin_600.dwg", "Basin_700.dwg" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
            Assert.False(File.Exists(Path.Combine(root, "ErrorCreatingDWG.txt")));
        }

        [Fact]
        public void AnInstanceIsNotExportedWithoutTheTemplateOrWithoutSolids()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "r11dwg_" + Guid.NewGuid().ToString("N"))).FullName;
            Document doc = new Document("Building");
            doc.Application.FamilyTemplatePath = root;
            Family basin = doc.AddElement(new Family { Name = "Basin" });
            FamilySymbol type = doc.AddElement(new FamilySymbol { Name = "600", Family = basin });
            FamilyInstance instance = doc.AddElement(new FamilyInstance { Symbol = type, Location = new LocationPoint(XYZ.Zero) });
            var exporter = new DWGExporter(doc);

            // No template file exists yet, so the export fails and the error text names the
            // missing template.
            Assert.False(exporter.ExportFamilyInstance(doc.Application, instance, root, "Basin_600.dwg"));
            Assert.Contains("Metric Electrical Equipment.rft", exporter.ErrorString);

            File.WriteAllText(Path.Combine(root, "Metric Electrical Equipment.rft"), "template");
            // With the template in place, an instance whose geometry list is empty still fails and
            // writes no file.
            instance.Geometry = new List<GeometryObject>();
            Assert.False(exporter.ExportFamilyInstance(doc.Application, instance, root, "Basin_600.dwg"));
            Assert.False(File.Exists(Path.Combine(root, "Basin_600.dwg")));
        }

        [Fact]
        public void ALineBasedInstanceIsExported()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "r11dwg_" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(root, "Metric Electrical Equipment.rft"), "template");
            Document doc = new Document("Building");
            doc.Application.FamilyTemplatePath = root;
            Family rail = doc.AddElement(new Family { Name = "Rail" });
            FamilySymbol type = doc.AddElement(new FamilySymbol { Name = "1000", Family = rail });
            FamilyInstance instance = doc.AddElement(new FamilyInstance
            {
                Symbol = type,
                Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(3, 0, 0))),
                Geometry = new List<GeometryObject> { new Solid(new Face[0]) },
            });

            Assert.True(new DWGExporter(doc).ExportFamilyInstance(doc.Application, instance, root, "Rail_1000.dwg"));
            Assert.True(File.Exists(Path.Combine(root, "Rail_1000.dwg")));
        }
    }
}
