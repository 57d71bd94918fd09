/*
 * Drives view and sheet creation from a documentation layout for one selected pump. The Layout
 * helper writes a section template, a section view type and the pump in its own transaction. It
 * then describes one front section per element, named from the element's name, "_" and the
 * projection name. One test checks the view, its name, its title and the progress events; the
 * other feeds the created views to a sheet repository and checks the sheet number and the
 * viewport.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galritra.Revit;
using RalneFen.Definitions;
using Xunit;

namespace RalneFen.Tests.GalritraRevit
{
    public class ViewSheetTests
    {
        /// <summary>
        /// The model is committed before the layout is returned, so the repositories see all three
        /// elements; pump is handed out for tests that need it.
        /// </summary>
        private static DocumentationLayout Layout(Document document, out FamilyInstance pump)
        {
            ViewFamilyType section;
            using (var transaction = new Transaction(document, "model"))
            {
                transaction.Start();
                // The template is attached to the view type as its default, not to the view
                // definition, whose ViewTemplate reference stays empty.
                var template = document.AddElement(new ViewSection { Name = "Section template", IsTemplate = true, Scale = 20 });
                section = document.AddElement(new ViewFamilyType { Name = "Section", ViewFamily = ViewFamily.Section, DefaultTemplateId = template.Id });
                // Location and bounding box give the pump a place and an extent in the model; the
                // view test only asserts that a crop box ends up active.
                pump = document.AddElement(new FamilyInstance
                {
                    Name = "Pump",
                    Category = Category.GetCategory(document, BuiltInCategory.OST_MechanicalEquipment),
                    Location = new LocationPoint(new XYZ(10, 5, 0)),
                    BoundingBox = new BoundingBoxXYZ { Min = new XYZ(9, 4, 0), Max = new XYZ(11, 6, 2) },
                });
                transaction.Commit();
            }

            var layout = new DocumentationLayout { ElementType = DocumentationElementType.SingleElements };
            // Elements are referenced by their integer id.
            layout.SelectedElements = new List<RvtReference> { new RvtReference(pump.Id.IntegerValue) };
            layout.ViewLayout.ViewNameSyntax = new NameSyntax();
            // Syntax items are joined in order, so for the pump under the en-US culture this gives
            // "Pump_Elevation front".
            layout.ViewLayout.ViewNameSyntax.SyntaxItems.Add(new NameSyntaxItem { Type = "Attribute", Key = "ElementName" });
            layout.ViewLayout.ViewNameSyntax.SyntaxItems.Add(new NameSyntaxItem { Type = "Separator", Value = "_" });
            layout.ViewLayout.ViewNameSyntax.SyntaxItems.Add(new NameSyntaxItem { Type = "Attribute", Key = "ProjectionName" });
            // Code "F" is the key that the sheet test's row item uses to place this view; ViewPort
            // and ViewTemplate are left as empty references.
            layout.ViewLayout.Views.Add(new ViewDefinition
            {
                Code = "F",
                Projections = Projections.Front,
                ViewFamilyInt = (int)ViewFamily.Section,
                ViewFamilyType = new RvtReference(section.Id.IntegerValue) { Name = "Section" },
                ViewPort = new RvtReference(),
                ViewTemplate = new RvtReference(),
            });
            return layout;
        }

        [Fact]
        public void AViewIsCreatedAndNamedPerSelectedElement()
        {
            var document = new Document();
            var layout = Layout(document, out var pump);
            // The culture string decides the projection text, here "Elevation front".
            var repository = new ViewRepository(document, "en-US");
            var progress = new List<int>();
            repository.specificProgressChanged += (s, e) => progress.Add(e.CurrentValue);

            var created = repository.CreateViewsforElements(layout);

            Assert.Empty(repository.LogItems.Select(l => l.Description));
            var entry = created.Single();
            Assert.Equal(SheetItemStatus.UpToDate, entry.Value);
            var view = (ViewSection)document.GetElement(new ElementId(entry.Key.ViewId));
            // The view name carries "." and the view id after the composed text, while the viewer
            // title holds the composed text alone.
            Assert.Equal("Pump_Elevation front." + view.Id.IntegerValue, view.Name);
            Assert.Equal("Pump_Elevation front", view.get_Parameter(BuiltInParameter.VIEWER_TITLE).AsString());
            Assert.True(view.CropBoxActive);
            // With one selected element, progress is reported as 0 before and 1 after.
            Assert.Equal(new[] { 0, 1 }, progress);
        }

        [Fact]
        public void ASheetWithTheElementsViewIsCreatedPerSelectedElement()
        {
            var document = new Document();
            var layout = Layout(document, out var pump);
            FamilySymbol titleBlock;
            using (var transaction = new Transaction(document, "title block"))
            {
                transaction.Start();
                titleBlock = document.AddElement(new FamilySymbol { Name = "A3", Category = Category.GetCategory(document, BuiltInCategory.OST_TitleBlocks) });
                transaction.Commit();
            }
            var sheetDefinition = new SheetDefinition { Title = "Pump sheet", TitleBlock = new RvtReference(titleBlock.Id.IntegerValue) { Name = "A3" } };
            // Only row 0 is defined, and only its item at index 1 is filled.
            sheetDefinition.SheetRows = new Dictionary<int, SheetRow> { { 0, new SheetRow() } };
            sheetDefinition.SheetRows[0].RowItems[1].Code = "F";
            // The row item names the same view type as the view definition.
            sheetDefinition.SheetRows[0].RowItems[1].ViewFamilyTypeName = "Section";
            layout.SheetLayout.Sheets.Add(sheetDefinition);
            layout.SheetLayout.NumberPrefix = "P-";
            var views = new ViewRepository(document, "en-US");
            // The handler does nothing; it is attached the same way as in the view test.
            views.specificProgressChanged += (s, e) => { };
            var createdViews = views.CreateViewsforElements(layout).Keys.ToList();

            var sheets = new SheetRepository(document, "en-US");
            sheets.specificProgressChanged += (s, e) => { };
            // failed reports how many sheets could not be made.
            var created = sheets.CreateSheetsforElements(layout, createdViews, out var failed);

            Assert.Empty(sheets.LogItems.Select(l => l.Description));
            Assert.Equal(0, failed);
            var sheet = created.Keys.Single();
            // The sheet number begins with the configured prefix.
            Assert.Equal("P-%%1", sheet.SheetNumber);
            var viewport = (Viewport)document.GetElement(sheet.GetAllViewports().Single());
            // The sheet's single viewport shows the view created for the pump.
            Assert.Equal(createdViews[0].ViewId, viewport.ViewId.IntegerValue);
        }
    }
}
