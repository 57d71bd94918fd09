/*
 * Tests selection helpers of the Revit layer. One is a typed pick that keeps the picked elements
 * of a requested base class. The others are RevitHelper functions that turn the active selection,
 * or a list of id strings, into description rows, expanding an assembly into its members. Picks
 * are queued on the UI document before the prompt. RevitHelper reads the document registered
 * through RevitLayerGlobal.SetRevitObject.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>The typed pick of the layer's selection, on a stand-in document.</summary>
    [Collection("RevitLayerGlobal")]
    public class SelectionTests
    {
        [Fact]
        public void APickOfABaseTypeReturnsThePickedElementsOfItsSubclasses()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            UIDocument uiDoc = new UIDocument(doc);
            PipeType steel = doc.AddElement(new PipeType { Name = "Steel" });
            Pipe pipe;
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                pipe = Pipe.Create(doc, ElementId.InvalidElementId, steel.Id, ElementId.InvalidElementId, XYZ.Zero, new XYZ(4, 0, 0));
                t.Commit();
            }
            // Queues the pick the prompt will receive, so PromptSelectionOfType returns without
            // user input.
            uiDoc.Selection.GivePicks(new[] { pipe.Id });

            // Pipe derives from MEPCurve, so the picked pipe passes the type filter and comes back
            // as the same object.
            var picked = new Selection(uiDoc).PromptSelectionOfType<MEPCurve>("Select pipes");

            Assert.Same(pipe, picked.Single());
        }

        [Fact]
        public void TheRowsOfAnAssemblyDescribeEachMember()
        {
            Document doc = new Document("Building");
            var uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            RevitLayerGlobal.SetRevitObject(new RevitObject(new ExternalCommandData(uiApp)));
            PipeType steel = doc.AddElement(new PipeType { Name = "Steel" });
            Pipe first, second;
            AssemblyInstance assembly;
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                first = Pipe.Create(doc, ElementId.InvalidElementId, steel.Id, ElementId.InvalidElementId, XYZ.Zero, new XYZ(4, 0, 0));
                second = Pipe.Create(doc, ElementId.InvalidElementId, steel.Id, ElementId.InvalidElementId, new XYZ(4, 0, 0), new XYZ(8, 0, 0));
                // The assembly is made in the same transaction as its two pipes, so its member ids
                // are known when it is selected.
                assembly = AssemblyInstance.Create(doc, new[] { first.Id, second.Id }, ElementId.InvalidElementId);
                t.Commit();
            }
            uiApp.ActiveUIDocument.Selection.SetElementIds(new[] { assembly.Id });
            // Each row ends with the element id in parentheses, so only the text from the last '('
            // onward is compared: the assembly first, then its members in order.
            var expected = new[] { assembly.Id, first.Id, second.Id }.Select(id => "(" + id.IntegerValue + ")");

            // Passing the assembly's id as a string must give the same rows as reading the active
            // selection on the next line.
            Assert.Equal(expected, RevitHelper.GetSelection(new[] { assembly.Id.IntegerValue.ToString() }).Select(r => r.Substring(r.LastIndexOf('('))));
            Assert.Equal(expected, RevitHelper.GetSelection().Select(r => r.Substring(r.LastIndexOf('('))));
        }

        [Fact]
        public void AnIdWhoseDigitsEndAnotherListedIdIsStillListed()
        {
            Document doc = new Document("Building");
            var uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            RevitLayerGlobal.SetRevitObject(new RevitObject(new ExternalCommandData(uiApp)));
            for (int i = 0; i < 12; i++) doc.AddElement(new PipeType { Name = "Type " + i });
            // The digits of 2 end those of 12, so each id has to be matched whole. All three are
            // kept, joined by semicolons in selection order.
            uiApp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(12), new ElementId(5), new ElementId(2) });

            Assert.Equal("12;5;2", RevitHelper.GetSelectionIds());
            Assert.Equal(3, RevitHelper.GetSelection().Count);
            Assert.Equal(3, RevitHelper.GetSelection(new[] { "12", "5", "2" }).Count);
        }

        [Fact]
        public void AnEmptyGeometryElementHasNoGeometryObjects()
        {
            // An empty geometry element gives an empty list. A single line comes back as the same
            // object.
            Assert.Empty(RevitHelper.GetGeometryObjects(new GeometryElement(new GeometryObject[0])));
            var line = Line.CreateBound(XYZ.Zero, XYZ.BasisX);
            Assert.Equal(new GeometryObject[] { line }, RevitHelper.GetGeometryObjects(new GeometryElement(new GeometryObject[] { line })));
        }
    }
}
