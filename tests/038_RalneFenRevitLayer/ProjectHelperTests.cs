using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.R038
{
    /// <summary>R6: the project's families saved to a folder beside the project, one per category.</summary>
    [Collection("RevitLayerGlobal")]
    public class ProjectHelperTests
    {
        [Fact]
        public void SavesEveryEditableFamilyIntoItsCategoryFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "r6_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Document doc = new Document("Plant") { PathName = Path.Combine(folder, "Plant.rvt") };
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            Family bend = doc.AddElement(new Family { Name = "Bend", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeFitting) });
            doc.AddElement(new FamilySymbol { Name = "DN50", Family = bend });
            Family basin = doc.AddElement(new Family { Name = "Basin", Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures) });
            doc.AddElement(new Family { Name = "System", Category = basin.Category, IsEditable = false });

            ProjectHelper.SaveFamilies(false, false);

            string families = Path.Combine(folder, "Plant");
            Assert.True(File.Exists(Path.Combine(families, bend.Category.Name, "Bend.rfa")));
            Assert.True(File.Exists(Path.Combine(families, basin.Category.Name, "Basin.rfa")));
            Assert.False(File.Exists(Path.Combine(families, basin.Category.Name, "System.rfa")));
            Assert.Contains("Saved Succesfully: Families Saved", TaskDialog.Shown);
        }
    }
}
