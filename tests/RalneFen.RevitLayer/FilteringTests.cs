/*
 * Tests Filtering's room search and its copying of host parameter values to child elements. Box
 * makes a box 3 high from a floor rectangle, and Fixture places a family instance at a point with
 * a 0.4 by 0.4 box around it, so room membership can be read from plain coordinates. Both tests
 * set the shared RevitObject, so the class is in the RevitLayerGlobal collection.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>Nesting analysis, the elements inside a room, and host values copied to nested elements.</summary>
    [Collection("RevitLayerGlobal")]
    public class FilteringTests
    {
        private static BoundingBoxXYZ Box(double x0, double y0, double x1, double y1) =>
            new BoundingBoxXYZ { Min = new XYZ(x0, y0, 0), Max = new XYZ(x1, y1, 3) };

        private static FamilyInstance Fixture(Document doc, string name, double x, double y) =>
            doc.AddElement(new FamilyInstance { Name = name, Location = new LocationPoint(new XYZ(x, y, 1)), BoundingBox = Box(x - 0.2, y - 0.2, x + 0.2, y + 0.2) });

        [Fact]
        public void FindsTheFixturesInsideARoomOnly()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            // The bathroom spans 0 to 10 in X and Y and the hall 10 to 20 in X. The basin (2, 2)
            // and the toilet (8, 3) therefore lie in the bathroom, and the radiator (15, 5) lies
            // in the hall.
            Room bathroom = doc.AddElement(new Room { Name = "Bathroom", BoundingBox = Box(0, 0, 10, 10) });
            doc.AddElement(new Room { Name = "Hall", BoundingBox = Box(10, 0, 20, 10) });
            FamilyInstance basin = Fixture(doc, "Basin", 2, 2);
            FamilyInstance toilet = Fixture(doc, "Toilet", 8, 3);
            Fixture(doc, "Radiator", 15, 5);
            // Inside the box but no family instance: left out.
            doc.AddElement(new Element { Name = "Pipe", BoundingBox = Box(1, 1, 3, 1.2) });

            // The toilet lies inside the bathroom, but its Id is in the list passed in, and the
            // result is expected to leave it out.
            List<Element> inside = new Filtering().GetElementsInsideRoom(bathroom, doc.ActiveView.Id, new List<ElementId> { toilet.Id });

            Assert.Equal(new[] { "Basin" }, inside.Select(e => e.Name));
            // A null room gives an empty list rather than an exception.
            Assert.Empty(new Filtering().GetElementsInsideRoom(null, doc.ActiveView.Id, new List<ElementId>()));
        }

        [Fact]
        public void CopiesANegativeLengthFromTheHostToItsChild()
        {
            RalneFen.Revit20xx.RvtVersion.SetRevitVersion("2022");
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            FamilyInstance sink = Fixture(doc, "Sink", 2, 2);
            // Both fixtures sit at the same point, so placement plays no part in which one is the
            // host.
            FamilyInstance trap = Fixture(doc, "Trap", 2, 2);
            Parameter childOffset;
            using (Transaction t = new Transaction(doc, "values"))
            {
                t.Start();
                // a sink hung 250 mm below its level
                sink.AddParameter(new Parameter(new InternalDefinition("Offset", SpecTypeId.Length))).Set(-250 / 304.8);
                childOffset = trap.AddParameter(new Parameter(new InternalDefinition("Offset", SpecTypeId.Length)));
                childOffset.Set(0.0);
                t.Commit();
            }

            // Reading Handle creates the window's handle before the form is passed to
            // SetParameters.
            using (System.Windows.Forms.Form window = new System.Windows.Forms.Form())
            using (Transaction t = new Transaction(doc, "copy"))
            {
                System.IntPtr handle = window.Handle;
                t.Start();
                // Host and child are given by integer Id. The name carries an (Instance) suffix,
                // while the parameter itself is named Offset.
                var parameters = new List<PS_Parameter> { new PS_Parameter { HostElement = sink.Id.IntegerValue, ChildElement = trap.Id.IntegerValue, ParameterNames = new List<string> { "Offset (Instance)" } } };
                new Filtering().SetParameters(parameters, new ProgressCounter(), window);
                t.Commit();
            }

            // The negative sign must survive the copy: -250 mm in, -250 mm out, compared to six
            // decimals.
            Assert.Equal(-250, childOffset.AsDouble() * 304.8, 6);
        }
    }
}
