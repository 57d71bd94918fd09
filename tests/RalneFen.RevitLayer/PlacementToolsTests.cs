/*
 * Checks PlacementTools, which places family types in the model. PlaceFromFolder takes the folder
 * from the registry setting the folder dialog opens on, searches it and its subfolders for .rfa
 * files and places every type of each family at or near a point picked by the user.
 * PlaceFromProject places a family that is already in the project. The picked point and the dialog
 * answer are queued before each call, because the command asks for them while it runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using RalneFen.WinRegistry;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>Every type of every family file in a folder (and its subfolders) placed in the model.</summary>
    [Collection("RevitLayerGlobal")]
    public class PlacementToolsTests
    {
        [Fact]
        public void PlacesEveryTypeOfTheFamiliesInAFolder()
        {
            // A fresh temporary folder with a Valves subfolder, so that files from other runs are
            // not picked up.
            string folder = Path.Combine(Path.GetTempPath(), "r5_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Valves"));
            Document doc = new Document("Building");
            Level level = doc.AddElement(new Level { Name = "Level 1" });
            // The active view is tied to the level, which placed instances can take as their host
            // level.
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1", LevelId = level.Id });
            UIApplication uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));

            // A family file with two types, and one in a subfolder with its single default type.
            Document bend = new Document("Bend.rfa", true, doc.Application);
            // This family document gets two types; registering it under the file path makes
            // opening Bend.rfa return it.
            bend.FamilyManager.NewType("DN50");
            bend.FamilyManager.NewType("DN63");
            File.WriteAllText(Path.Combine(folder, "Bend.rfa"), "family");
            doc.Application.RegisterDocument(Path.Combine(folder, "Bend.rfa"), bend);
            // The valve file is not registered, and it ends up placed as one type named after the
            // file.
            File.WriteAllText(Path.Combine(folder, "Valves", "Valve.rfa"), "family");
            // A file that is not a family; only .rfa files are placed, so it adds no instance.
            File.WriteAllText(Path.Combine(folder, "readme.txt"), "not a family");

            // The folder dialog starts from this registry value, and answering OK keeps that
            // folder.
            DalrivikRegistry.SetRegValue(@"Forms\PathSelection", "InsertPath", folder);
            // Queues the point the command asks the user to pick.
            uiApp.ActiveUIDocument.Selection.GivePoints(new XYZ(10, 20, 0));
            // OK on the folder dialog the command opens (it keeps the folder it opened on)
            bool placed = false;
            // Answers OK to the dialog the command opens and records whether placing succeeded.
            GalritraClientFramework.Dialogs.Answer(DialogResult.OK, () => placed = new PlacementTools(uiApp).PlaceFromFolder());

            Assert.True(placed);
            var instances = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            // Three instances in all: two types from Bend and one from Valve, compared in sorted
            // order.
            Assert.Equal(new[] { "DN50", "DN63", "Valve" }, instances.Select(i => i.Symbol.Name).OrderBy(n => n));
            // Each placed symbol has been activated, since an inactive symbol cannot be placed.
            Assert.All(instances, i => Assert.True(i.Symbol.IsActive));
            // The types of one family share a column right of and below the picked point.
            XYZ dn50 = ((LocationPoint)instances.Single(i => i.Symbol.Name == "DN50").Location).Point;
            XYZ dn63 = ((LocationPoint)instances.Single(i => i.Symbol.Name == "DN63").Location).Point;
            // Types of the same family share the X of their column, which lies right of the picked
            // X of 10 and below the picked Y of 20.
            Assert.Equal(dn50.X, dn63.X, 6);
            Assert.True(dn50.X > 10 && dn50.Y < 20);
            // The error file is written only when placing a type fails, so its absence shows every
            // type was placed.
            Assert.False(File.Exists(Path.Combine(folder, "ErrorInsertFamilyTypes.txt")));
        }

        [Fact]
        public void PlacesALineBasedDetailFamilyInTheActiveView()
        {
            Document doc = new Document("Building");
            Level level = doc.AddElement(new Level { Name = "Level 1" });
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1", LevelId = level.Id });
            UIApplication uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
            // A curve-based detail family needs a view to be placed in, unlike the model families
            // above.
            Family breakLine = doc.AddElement(new Family { Name = "Break Line", FamilyPlacementType = FamilyPlacementType.CurveBasedDetail });
            doc.AddElement(new FamilySymbol { Name = "Break Line", Family = breakLine });

            uiApp.ActiveUIDocument.Selection.GivePoints(new XYZ(10, 20, 0));
            // Places the project family at the picked point and reports success.
            Assert.True(new PlacementTools(uiApp).PlaceFromProject());

            // A detail item belongs to the view it is drawn in.
            FamilyInstance instance = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            // The instance belongs to the active view, which shows it was placed as a
            // view-specific detail item.
            Assert.Equal(doc.ActiveView.Id, instance.OwnerViewId);
        }
    }
}
