/*
 * Runs ArrayHelper.CreateDistribution on the host's new project, which holds a room, a lamp
 * instance and a pattern instance. The pattern's subcomponents are three slot instances: two
 * inside the room and one outside it. The room, pattern and lamp reach the call only through the
 * current selection. A WinForms timer confirms every visible ArrayConfigurator with Yes while the
 * call blocks. The assertions expect a lamp copy at the X of each in-room slot and the pattern
 * deleted.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using RalneFen.Drawing;
using RalneFen.RevitLayer;
using RalneFen.Stubs.RevitHost;
using Xunit;

namespace RalneFen.Tests.RalneFenDrawing
{
    /// <summary>An instance distributed over the slots of a pattern that lie in a room.</summary>
    [Collection("RevitLayerGlobal")]
    public class DistributionTests
    {
        [Fact]
        public void CopiesTheInstanceToEverySlotInTheRoom()
        {
            // The host's new project, on the plan view of its level.
            UIApplication uiApp = new AddinHost(StandIns.Manifest).UIApplication;
            Document doc = uiApp.ActiveUIDocument.Document;
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
            // The room's box spans 0 to 20 in X and Y, so slots at X 5 and 15 fall inside and the
            // slot at X 40 falls outside; copies are expected only at X 5.0 and 15.0.
            Room room = doc.AddElement(new Room { Name = "Office", Number = "1.01", BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, 0, 0), Max = new XYZ(20, 20, 10) }, Location = new LocationPoint(new XYZ(10, 10, 0)) });
            FamilyInstance lamp, pattern;
            using (Transaction t = new Transaction(doc, "model"))
            {
                t.Start();
                // The lamp starts at (-5, -5), outside the room, so any lamp found at X 5 or 15
                // afterwards is a copy.
                lamp = doc.Create.NewFamilyInstance(new XYZ(-5, -5, 8), Symbol(doc, "Lamp"), StructuralType.NonStructural);
                pattern = doc.Create.NewFamilyInstance(new XYZ(10, 10, 8), Symbol(doc, "Grid 2x1"), StructuralType.NonStructural);
                FamilySymbol slot = Symbol(doc, "Slot");
                // Two slots inside the room and one beyond it.
                foreach (XYZ point in new[] { new XYZ(5, 10, 8), new XYZ(15, 10, 8), new XYZ(40, 10, 8) })
                {
                    pattern.AddSubComponent(doc.Create.NewFamilyInstance(point, slot, StructuralType.NonStructural));
                }
                t.Commit();
            }
            // The call below is given an empty ElementSet and a null message, so these three ids
            // are the only place the room, pattern and lamp are named.
            uiApp.ActiveUIDocument.Selection.SetElementIds(new[] { room.Id, pattern.Id, lamp.Id });

            Result result;
            // The timer ticks through the message loop that keeps running while the modal dialog
            // is shown. ToList copies the open forms first, because setting DialogResult closes a
            // modal form and changes Application.OpenForms during the loop.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (ArrayConfigurator dialog in Application.OpenForms.OfType<ArrayConfigurator>().Where(f => f.Visible).ToList())
                    {
                        dialog.DialogResult = DialogResult.Yes;
                    }
                };
                timer.Start();
                result = new ArrayHelper(uiApp.ActiveUIDocument).CreateDistribution(new ElementSet(), null);
            }

            Assert.Equal(Result.Succeeded, result);
            var lamps = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Where(i => i.Symbol.Family.Name == "Lamp").ToList();
            // The original lamp is left out, so only the copies' X values, sorted ascending, are
            // compared.
            Assert.Equal(new[] { 5.0, 15.0 }, lamps.Where(i => i.Id != lamp.Id).Select(i => ((LocationPoint)i.Location).Point.X).OrderBy(x => x));
            // The pattern has done its work and is removed.
            Assert.Null(doc.GetElement(pattern.Id));
        }

        /// <summary>
        /// Each call adds a new lighting-fixture family with one type named Standard and activates
        /// it so an instance can be placed with it; Lamp, Grid 2x1 and Slot each get a family of
        /// their own.
        /// </summary>
        private static FamilySymbol Symbol(Document doc, string familyName)
        {
            Family family = doc.AddElement(new Family { Name = familyName, Category = Category.GetCategory(doc, BuiltInCategory.OST_LightingFixtures) });
            FamilySymbol symbol = doc.AddElement(new FamilySymbol { Name = "Standard", Family = family, Category = family.Category });
            symbol.Activate();
            return symbol;
        }
    }
}
