/*
 * Tests SlopeHelper.ChangeSlope on two sloping PVC pipes in a Sanitary system. Each pipe is
 * wrapped as a NodeObject with a node id, and its connectors are numbered as ports. Picks queued
 * near the run's first and last ends choose the pivot and the moving end. A timer answers the
 * ValueAsker, and the SlopeChange carried by SlopeHelperEvent is checked for node ids, ports,
 * levels and slope. The second test queues no picks and expects the event never to be raised.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.Drawing;
using RalneFen.Drawing.Sloping;
using RalneFen.RevitLayer;
using RalneFen.SolutionBuilder.Definitions.Solution;
using Xunit;
using View = Autodesk.Revit.DB.View;
using U = RalneFen.Util.Util;

namespace RalneFen.Tests.RalneFenDrawing
{
    /// <summary>The slope of a run of two pipes changed from a picked pivot to a picked end.</summary>
    [Collection("RevitLayerGlobal")]
    public class SlopeTests
    {
        /// <summary>
        /// Ports are numbered from 1 in the connector manager's enumeration order, and positions
        /// are converted to millimetres with U.F2m. The assertions expect port 1 at the first
        /// pipe's start and port 2 at the second pipe's end.
        /// </summary>
        private static NodeObject Node(int nodeId, Pipe pipe)
        {
            ElementNode node = new ElementNode { NodeId = nodeId, ElementId = pipe.Id.IntegerValue };
            int port = 1;
            foreach (Connector c in pipe.ConnectorManager.Connectors)
            {
                node.ElementConnectors.Add(new ElementConnector { Port = port++, Position = new[] { U.F2m(c.Origin.X), U.F2m(c.Origin.Y), U.F2m(c.Origin.Z) } });
            }
            return new NodeObject { Node = node, Object = new DrawingObject(pipe) };
        }

        [Fact]
        public void RaisesTheNewEndLevelOfTheRun()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            // Gives the application a real window handle as its main window; the cancelled-pick
            // test does not set one.
            Form mainWindow = new Form();
            UIApplication uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc), MainWindowHandle = mainWindow.Handle };
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
            PipeType type = doc.AddElement(new PipeType { Name = "PVC" });
            PipingSystemType system = doc.AddElement(new PipingSystemType { Name = "Sanitary" });
            // Heights in millimetres: a at 1000, b 2000 mm along at 980, and c 4000 mm along at
            // 960. That is a fall of 20 mm per 2000 mm, or 1%, in each pipe.
            XYZ a = new XYZ(0, 0, U.m2F(1000)), b = new XYZ(U.m2F(2000), 0, U.m2F(980)), c = new XYZ(U.m2F(4000), 0, U.m2F(960));
            Pipe first, second;
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                first = Pipe.Create(doc, system.Id, type.Id, ElementId.InvalidElementId, a, b);
                second = Pipe.Create(doc, system.Id, type.Id, ElementId.InvalidElementId, b, c);
                t.Commit();
            }
            NodeObjectCollection nodeMap = new NodeObjectCollection { Node(7, first), Node(8, second) };
            // The pivot is picked near the first pipe's start, the moving end near the second pipe's end.
            uiApp.ActiveUIDocument.Selection.GivePickAt(first.Id, a + new XYZ(0.1, 0, 0));
            uiApp.ActiveUIDocument.Selection.GivePickAt(second.Id, c - new XYZ(0.1, 0, 0));

            SlopeHelper helper = new SlopeHelper();
            SlopeChange change = null;
            // Keeps the SlopeChange of the last event raised, so null afterwards means no event
            // was raised.
            helper.SlopeHelperEvent += (sender, e) => change = e.SlopeChange;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (ValueAsker asker in Application.OpenForms.OfType<ValueAsker>().Where(f => f.Visible).ToList())
                    {
                        // The end starts at its own level (960) with the "Level" option; 1100 is typed in.
                        Assert.Equal(960, asker.SelectedValue);
                        asker.SelectedValue = 1100;
                        asker.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                helper.ChangeSlope(uiApp, nodeMap);
            }

            Assert.NotNull(change);
            Assert.Equal(7, change.StartNodeId);
            Assert.Equal(1, change.StartPort);
            Assert.Equal(8, change.EndNodeId);
            Assert.Equal(2, change.EndPort);
            // BeginLevel is the pivot's height of 1000 mm and EndLevel is the typed 1100, while
            // the slope of -0.01 is the drawn fall of 40 mm over 4000 mm, not the new end.
            Assert.Equal(1000, change.BeginLevel, 3);
            Assert.Equal(1100, change.EndLevel, 3);
            Assert.False(change.ChangeSlope);
            // The end lies below the pivot, so the slope read from the pipes turns negative.
            Assert.Equal(-0.01, change.Slope, 6);
        }

        [Fact]
        public void ACancelledPickRaisesNothing()
        {
            Document doc = new Document("Building");
            UIApplication uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
            PipeType type = doc.AddElement(new PipeType { Name = "PVC" });
            PipingSystemType system = doc.AddElement(new PipingSystemType { Name = "Sanitary" });
            Pipe pipe;
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                pipe = Pipe.Create(doc, system.Id, type.Id, ElementId.InvalidElementId, XYZ.Zero, new XYZ(1, 0, 0));
                t.Commit();
            }

            SlopeHelper helper = new SlopeHelper();
            bool raised = false;
            helper.SlopeHelperEvent += (sender, e) => raised = true;
            // No picks are queued and no dialog is answered, so the handler is expected never to
            // run.
            helper.ChangeSlope(uiApp, new NodeObjectCollection { Node(1, pipe) });

            Assert.False(raised);
        }
    }
}
