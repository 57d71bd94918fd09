/*
 * Tests two project helpers on a Revit document. One saves each editable family into a folder
 * named for its category, beside the project file. The other saves a group to its own project file
 * and loads it into another document as a group type. SaveFamilies takes no document, so each test
 * first registers its document through RevitLayerGlobal.SetRevitObject. A third test checks the
 * text format in which project ranges are stored.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>The project's families saved to a folder beside the project, one per category; a group saved and loaded back.</summary>
    [Collection("RevitLayerGlobal")]
    public class ProjectHelperTests
    {
        [Fact]
        public void SavesEveryEditableFamilyIntoItsCategoryFolder()
        {
            // A unique folder per run. The families folder is named after the project file, so
            // Plant.rvt gives a folder called Plant.
            string folder = Path.Combine(Path.GetTempPath(), "r6_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Document doc = new Document("Plant") { PathName = Path.Combine(folder, "Plant.rvt") };
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            // The bend gets a type and the basin has none, yet both are expected on disk, so a
            // family is saved whether or not it has types.
            Family bend = doc.AddElement(new Family { Name = "Bend", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeFitting) });
            doc.AddElement(new FamilySymbol { Name = "DN50", Family = bend });
            Family basin = doc.AddElement(new Family { Name = "Basin", Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures) });
            // A family marked not editable must be skipped, which the System.rfa check below
            // confirms.
            doc.AddElement(new Family { Name = "System", Category = basin.Category, IsEditable = false });

            ProjectHelper.SaveFamilies(false, false);

            string families = Path.Combine(folder, "Plant");
            Assert.True(File.Exists(Path.Combine(families, bend.Category.Name, "Bend.rfa")));
            Assert.True(File.Exists(Path.Combine(families, basin.Category.Name, "Basin.rfa")));
            Assert.False(File.Exists(Path.Combine(families, basin.Category.Name, "System.rfa")));
            // TaskDialog.Shown collects the dialog texts, so the completion message is compared
            // exactly, spelling included.
            Assert.Contains("Saved Succesfully: Families Saved", TaskDialog.Shown);
        }

        [Fact]
        public void SavesAGroupToAProjectFileAndLoadsItBackAsItsType()
        {
            string folder = Path.Combine(Path.GetTempPath(), "r6_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Document doc = new Document("Plant");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            PipeType steel = doc.AddElement(new PipeType { Name = "Steel" });
            Group riser;
            using (Transaction t = new Transaction(doc, "group"))
            {
                t.Start();
                // Two pipes form an L from (10,4) to (14,4) to (14,8). They and the group are
                // created inside the transaction the document requires.
                Pipe run = Pipe.Create(doc, ElementId.InvalidElementId, steel.Id, ElementId.InvalidElementId, new XYZ(10, 4, 0), new XYZ(14, 4, 0));
                Pipe rise = Pipe.Create(doc, ElementId.InvalidElementId, steel.Id, ElementId.InvalidElementId, new XYZ(14, 4, 0), new XYZ(14, 8, 0));
                riser = doc.Create.NewGroup(new[] { run.Id, rise.Id });
                t.Commit();
            }
            string path = Path.Combine(folder, "Riser.rvt");

            // Besides the project file, SaveGroup writes a PNG preview beside it with the same
            // base name.
            Assert.True(GroupHelper.SaveGroup(riser, path, true));

            Assert.True(File.Exists(path));
            Assert.True(File.Exists(Path.Combine(folder, "Riser.png")));
            // the file holds the group with its pipes, its origin (the middle of the pipes) at the project's
            Document saved = doc.Application.OpenDocumentFile(path);
            Group copy = new FilteredElementCollector(saved).OfClass(typeof(Group)).Cast<Group>().Single();
            // The pipes span x 10 to 14 and y 4 to 8, so their middle is (12,6). Shifting that
            // middle to the origin puts the first pipe's start at (10 − 12, 4 − 6) = (−2, −2).
            Assert.True(new XYZ(-2, -2, 0).IsAlmostEqualTo(((LocationCurve)saved.GetElement(copy.GetMemberIds()[0]).Location).Curve.GetEndPoint(0)));
            // Closed without saving, so the check leaves the file as SaveGroup wrote it.
            saved.Close(false);

            // A second document on the same application receives the group.
            Document building = new Document("Building", false, doc.Application);
            // The group's name picks which type to load from the file. The returned type must
            // belong to the target document, not the file it came from.
            GroupType loaded = GroupHelper.LoadProjectAsGroup(building, path, riser.Name, true);

            Assert.Equal(riser.GroupType.Name, loaded.Name);
            Assert.Same(building, loaded.Document);
            // the group placed to bring the type in is gone, with its pipes
            Assert.Empty(new FilteredElementCollector(building).WhereElementIsNotElementType());
        }

        [Fact]
        public void AProjectRangeForANewNameIsStoredBesideANameEndingWithIt()
        {
            // Entries are joined by '#' as name:…|range. "B" ends the existing name "AB", yet it
            // gets its own entry "B:|7" and leaves AB's untouched. Saving B again with 8 rewrites
            // only B's range.
            string eData = GroupHelper.SaveProjectRange("B", "7", "AB:1;2|3");
            Assert.Equal("AB:1;2|3#B:|7", eData);
            Assert.Equal("AB:1;2|3#B:|8", GroupHelper.SaveProjectRange("B", "8", eData));
        }
    }
}
