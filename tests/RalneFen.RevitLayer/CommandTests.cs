/*
 * Drives the linked-model and availability commands through the IExternalCommand and
 * IExternalCommandAvailability interfaces, the way the host calls them. OpenInHost adds a view of
 * the given type, makes it the active view and wraps the document in a UIApplication, so the
 * commands find their document and view the same way in every test. The hide command's recorded
 * elements are handed to the show command, which makes them visible again.
 */
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>Hiding and showing linked models, and button availability, on a stand-in document.</summary>
    public class CommandTests
    {
        /// <summary>
        /// The view is added to the document before it becomes active, so its Id belongs to that
        /// document.
        /// </summary>
        private static UIApplication OpenInHost(Document doc, ViewType viewType)
        {
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1", ViewType = viewType });
            return new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
        }

        [Fact]
        public void HidesAndShowsTheLinkedModelsInTheActiveView()
        {
            Document doc = new Document("Building");
            UIApplication uiApp = OpenInHost(doc, ViewType.FloorPlan);
            Category links = Category.GetCategory(doc, BuiltInCategory.OST_RvtLinks);
            RevitLinkInstance architecture = doc.AddElement(new RevitLinkInstance { Name = "Architecture.rvt", Category = links });
            RevitLinkInstance structure = doc.AddElement(new RevitLinkInstance { Name = "Structure.rvt", Category = links });
            Element basin = doc.AddElement(new Element { Name = "Basin", Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures) });
            // Execute takes the message by ref. It is not checked here.
            string message = null;

            IExternalCommand hide = new HideLinkedFilesCommand();
            // The basin is in the plumbing fixtures category, so only the two RvtLinks instances
            // are expected to be hidden.
            Assert.Equal(Result.Succeeded, hide.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet()));

            Assert.True(architecture.IsHidden(doc.ActiveView));
            Assert.True(structure.IsHidden(doc.ActiveView));
            Assert.False(basin.IsHidden(doc.ActiveView));
            // The two links are recorded once, not once per link.
            Assert.Single(((HideLinkedFilesCommand)hide).HiddenElements);

            // The show command is built from what hide recorded, so hide must run first.
            IExternalCommand show = new ShowLinkedFilesCommand(((HideLinkedFilesCommand)hide).HiddenElements);
            Assert.Equal(Result.Succeeded, show.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet()));

            Assert.False(architecture.IsHidden(doc.ActiveView));
            Assert.False(structure.IsHidden(doc.ActiveView));
        }

        [Fact]
        public void AvailabilityAnswersForAFamilyAndAProject()
        {
            IExternalCommandAvailability projectOnly = new IsMEPNoFamily();
            IExternalCommandAvailability familyOnly = new IsMEPIsFamily();
            // The two documents differ only in the family flag, and each has a floor plan as its
            // active view.
            UIApplication family = OpenInHost(new Document("Bend", isFamilyDocument: true), ViewType.FloorPlan);
            UIApplication project = OpenInHost(new Document("Building"), ViewType.FloorPlan);

            Assert.False(projectOnly.IsCommandAvailable(family, new CategorySet()));
            Assert.True(familyOnly.IsCommandAvailable(family, new CategorySet()));
            Assert.True(projectOnly.IsCommandAvailable(project, new CategorySet()));
            Assert.False(familyOnly.IsCommandAvailable(project, new CategorySet()));
        }

        [Fact]
        public void AvailabilityFollowsTheViewTheProductAndAnOpenDocument()
        {
            UIApplication threeD = OpenInHost(new Document("Building"), ViewType.ThreeD);
            UIApplication schedule = OpenInHost(new Document("Building"), ViewType.Schedule);
            // An Application with no document open, for the case where there is no document.
            UIApplication noDocument = new UIApplication(new Application());

            Assert.True(new IsMEPNoFamily().IsCommandAvailable(threeD, new CategorySet()));
            // The No3D class refuses the 3D active view that IsMEPNoFamily accepts just above.
            Assert.False(new IsMEPNoFamilyNo3D().IsCommandAvailable(threeD, new CategorySet()));
            // A schedule as the active view is refused even for a project document.
            Assert.False(new IsNoFamily().IsCommandAvailable(schedule, new CategorySet()));
            Assert.False(new IsMEPNoFamily().IsCommandAvailable(noDocument, new CategorySet()));

            // After the product changes to Architecture, IsMEPNoFamily refuses while IsNoFamily
            // still answers true, so only the MEP check follows the product.
            threeD.Application.Product = ProductType.Architecture;
            Assert.False(new IsMEPNoFamily().IsCommandAvailable(threeD, new CategorySet()));
            Assert.True(new IsNoFamily().IsCommandAvailable(threeD, new CategorySet()));
        }
    }
}
