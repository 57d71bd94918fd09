/*
 * Checks SearchHelper, ViewFunctions, Highlight, ZoomMethods and RevitLayer.General against the
 * active view of a registered document. SearchHelper lists assemblies grouped by name and selects
 * elements from a semicolon-separated id string. ViewFunctions is loaded with a view first. It
 * then highlights, isolates or makes elements transparent through selection filters on that view.
 * Each filter is created and removed inside an open transaction. Highlight keeps one filter of its
 * own, replacing it on each call. Element ids move between these helpers as plain integers.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>The search panel's lists and selection, and the view display (highlight, isolate, zoom), on a stand-in document.</summary>
    [Collection("RevitLayerGlobal")]
    public class ViewDisplayTests
    {
        private static UIDocument Open(Document doc)
        {
            // Creates a floor plan as the active view and registers the session that the static
            // helpers read.
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1", ViewType = ViewType.FloorPlan });
            var uiDoc = new UIDocument(doc);
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = uiDoc }));
            return uiDoc;
        }

        [Fact]
        public void SearchListsSelectsHighlightsIsolatesAndZooms()
        {
            Document doc = new Document("Building");
            UIDocument uiDoc = Open(doc);
            // Three assemblies share a name and one stands alone, so the grouped list has one row
            // per distinct name.
            foreach (string name in new[] { "Riser", "Stack", "Riser", "Riser" })
                doc.AddElement(new AssemblyInstance { Name = name });
            Element basin = doc.AddElement(new Element { Name = "Basin", Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures) });
            Element sink = doc.AddElement(new Element { Name = "Sink", Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures) });

            // Rows are "name (count x)" in the order each name first appears: Riser three times,
            // then Stack once.
            Assert.Equal(new[] { "Riser (3x)", "Stack (1x)" }, SearchHelper.GetAssemblies().Rows.Cast<DataRow>().Select(r => (string)r["Name"]));

            // Empty entries between and after the semicolons are skipped, and both ids are
            // selected.
            Assert.True(SearchHelper.SelectElements($"{basin.Id.IntegerValue};;{sink.Id.IntegerValue};"));
            Assert.Equal(new[] { basin.Id, sink.Id }, uiDoc.Selection.GetElementIds());
            // The selected elements are also shown in the view.
            Assert.Equal(new[] { basin.Id, sink.Id }, uiDoc.ShownElementIds);

            View view = doc.ActiveView;
            var display = new ViewFunctions();
            display.Load(view);
            using (var t = new Transaction(doc, "Display"))
            {
                t.Start();
                // Returns the integer id of the new selection filter; passing 20 gives a
                // projection line weight of 16 and a red line colour of 255 in the filter's
                // overrides.
                int filterId = display.HighlightElements(new List<int> { basin.Id.IntegerValue }, 20);
                var filter = (SelectionFilterElement)doc.GetElement(new ElementId(filterId));
                Assert.Equal(new[] { basin.Id }, filter.GetElementIds());
                OverrideGraphicSettings overrides = view.GetFilterOverrides(filter.Id);
                Assert.Equal(16, overrides.ProjectionLineWeight);
                Assert.Equal(255, overrides.ProjectionLineColor.Red);

                // Takes the filter off the view and deletes the element, so the view has no
                // filters and the id finds nothing.
                display.RemoveAndDeleteFilter(filterId);
                Assert.Empty(view.GetFilters());
                Assert.Null(doc.GetElement(new ElementId(filterId)));
                t.Commit();
            }

            // Temporarily isolates only the given element in the loaded view.
            display.IsolateElements(new List<int> { sink.Id.IntegerValue });
            Assert.Equal(new[] { sink.Id }, view.TemporarilyIsolatedElementIds);

            UIView uiView = uiDoc.GetOpenUIViews().Single();
            // Sets the view to the rectangle from (0,0) to (8,4), which is 8 wide and 4 high with
            // its centre at (4,2).
            uiView.ZoomAndCenterRectangle(new XYZ(0, 0, 0), new XYZ(8, 4, 0));
            // Zooming by 2 halves each side around the centre: 4 wide and 2 high gives corners
            // (2,1) and (6,3).
            new ZoomMethods(uiView).Zoom(2);
            Assert.Equal(new[] { new XYZ(2, 1, 0).ToString(), new XYZ(6, 3, 0).ToString() }, uiView.GetZoomCorners().Select(c => c.ToString()));
        }

        [Fact]
        public void AnotherHighlightReplacesTheFirstSoOneFilterStaysOnTheView()
        {
            Document doc = new Document("Building");
            UIDocument uiDoc = Open(doc);
            Element basin = doc.AddElement(new Element { Name = "Basin" });
            var highlight = new Highlight(uiDoc, doc.ActiveView);
            using (var t = new Transaction(doc, "Highlight"))
            {
                t.Start();
                ElementId first = highlight.SetHighlight(new[] { basin.Id });
                // The second call deletes the first filter before adding its own, so only the
                // second is left on the view.
                ElementId second = highlight.SetHighlight(new[] { basin.Id });

                Assert.Equal(new[] { second }, doc.ActiveView.GetFilters());
                Assert.Null(doc.GetElement(first));
                // The highlight colours the surface pattern blue: red 0, blue 255.
                Assert.Equal(0, doc.ActiveView.GetFilterOverrides(second).SurfaceForegroundPatternColor.Red);
                Assert.Equal(255, doc.ActiveView.GetFilterOverrides(second).SurfaceForegroundPatternColor.Blue);

                // Removes Highlight's current filter, leaving the view with none.
                highlight.RemoveFilter();
                Assert.Empty(doc.ActiveView.GetFilters());
                t.Commit();
            }
        }

        [Fact]
        public void TransparentElementsGetTheirOwnHalfTransparentFilterEachTime()
        {
            Document doc = new Document("Building");
            Open(doc);
            Element basin = doc.AddElement(new Element { Name = "Basin" });
            Element sink = doc.AddElement(new Element { Name = "Sink" });
            View view = doc.ActiveView;
            var display = new ViewFunctions();
            display.Load(view);
            using (var t = new Transaction(doc, "Transparency"))
            {
                t.Start();
                // Unlike Highlight, each call adds a filter of its own and keeps the earlier ones.
                int first = display.SetTransparentElements(new List<int> { basin.Id.IntegerValue });
                int second = display.SetTransparentElements(new List<int> { sink.Id.IntegerValue });

                Assert.Equal(new[] { new ElementId(first), new ElementId(second) }, view.GetFilters());
                Assert.Equal(new[] { sink.Id }, ((SelectionFilterElement)doc.GetElement(new ElementId(second))).GetElementIds());
                // Both filters set the transparency to 50.
                Assert.Equal(50, view.GetFilterOverrides(new ElementId(first)).Transparency);
                Assert.Equal(50, view.GetFilterOverrides(new ElementId(second)).Transparency);
                t.Commit();
            }
        }

        [Fact]
        public void AssemblyNamesWithLikeWildcardsAreCountedApart()
        {
            Document doc = new Document("Building");
            Open(doc);
            // Names containing % and an apostrophe, which have special meaning in SQL LIKE
            // patterns, must still be counted by exact name.
            foreach (string name in new[] { "50%", "50 mm", "50%", "O'Brien" })
                doc.AddElement(new AssemblyInstance { Name = name });

            // The two "50%" assemblies count together and stay apart from "50 mm", in first-seen
            // order.
            Assert.Equal(new[] { "50% (2x)", "50 mm (1x)", "O'Brien (1x)" }, SearchHelper.GetAssemblies().Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
        }

        [Fact]
        public void ElementDescriptionIsTypeAndMarkOrTheIdWithoutAMark()
        {
            Document doc = new Document("Building");
            Open(doc);
            Category fixtures = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures);
            ElementType type = doc.AddElement(new ElementType { Name = "600" });
            Element marked = doc.AddElement(new Element { Name = "Basin", Category = fixtures, TypeId = type.Id });
            using (var t = new Transaction(doc, "mark"))
            {
                t.Start();
                marked.AddParameter(new Parameter(new InternalDefinition("Mark", SpecTypeId.String.Text))).Set("W1");
                t.Commit();
            }
            Element unmarked = doc.AddElement(new Element { Name = "Basin", Category = fixtures, TypeId = type.Id });

            // The description is "name: type name (mark)"; here Basin, type 600 and mark W1.
            Assert.Equal("Basin: 600 (W1)", RevitLayer.General.GetElementDescription(marked.Id.IntegerValue));
            // Without a Mark parameter the element's integer id stands in brackets instead.
            Assert.Equal($"Basin: 600 ({unmarked.Id.IntegerValue})", RevitLayer.General.GetElementDescription(unmarked.Id.IntegerValue));
            // An id with no element returns the id itself as text.
            Assert.Equal("999999", RevitLayer.General.GetElementDescription(999999));
        }

        [Fact]
        public void AnUnknownIdSelectsNothing()
        {
            Document doc = new Document("Building");
            UIDocument uiDoc = Open(doc);
            Element basin = doc.AddElement(new Element { Name = "Basin" });
            uiDoc.Selection.SetElementIds(new[] { basin.Id });

            // One unknown id makes the call return false.
            Assert.False(SearchHelper.SelectElements($"{basin.Id.IntegerValue};999999"));
            // The earlier selection is cleared rather than kept, even though the basin's id was
            // valid.
            Assert.Empty(uiDoc.Selection.GetElementIds());
        }
    }
}
