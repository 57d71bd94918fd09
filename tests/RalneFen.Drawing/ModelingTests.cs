/*
 * Exercises ModelingHelper, PreSelection, DrawingManager and SegmentToSegmentAngle on an in-memory
 * document with one view, one pipe type and one piping system. Helper methods draw straight pipes
 * given in millimetres, which U.m2F converts to feet. Other helpers read the ends and connector
 * origins back in millimetres, find a connector by its X within 5 mm, and answer RotationAsker
 * dialogs from a queue on a timer. Each test builds its own document and sets it as the global
 * Revit object, which replaces the previous test's object; sharing the RevitLayerGlobal collection
 * keeps these tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.Drawing;
using RalneFen.RevitLayer;
using Xunit;
using View = Autodesk.Revit.DB.View;
using Form = System.Windows.Forms.Form;
using U = RalneFen.Util.Util;

namespace RalneFen.Tests.RalneFenDrawing
{
    /// <summary>Modelling helpers on a stand-in model of pipes.</summary>
    [Collection("RevitLayerGlobal")]
    public class ModelingTests
    {
        /// <summary>
        /// Sets this document's application as the global Revit object. It then returns the active
        /// UIDocument with a Steel pipe type and a Heating system added.
        /// </summary>
        private static UIDocument Building(out PipeType pipeType, out PipingSystemType system)
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            UIApplication uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
            pipeType = doc.AddElement(new PipeType { Name = "Steel" });
            system = doc.AddElement(new PipingSystemType { Name = "Heating" });
            return uiApp.ActiveUIDocument;
        }

        /// <summary>
        /// x0 and x1 are millimetres along the X axis at Y = Z = 0. Each pipe is created with no
        /// level (InvalidElementId) and committed in its own transaction.
        /// </summary>
        private static Pipe Draw(Document doc, PipeType type, PipingSystemType system, double x0, double x1)
        {
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                Pipe pipe = Pipe.Create(doc, system.Id, type.Id, ElementId.InvalidElementId, new XYZ(U.m2F(x0), 0, 0), new XYZ(U.m2F(x1), 0, 0));
                t.Commit();
                return pipe;
            }
        }

        /// <summary>
        /// Picks the one connector whose X, in millimetres, lies within 5 mm of x. Single throws if
        /// none or both ends match, so this suits only pipes whose ends differ by 10 mm or more in
        /// X.
        /// </summary>
        private static Connector End(Pipe pipe, double x) =>
            pipe.ConnectorManager.Connectors.Cast<Connector>().Single(c => Math.Abs(U.F2m(c.Origin.X) - x) < 5);

        /// <summary>
        /// start and end are in millimetres; multiplying by U.m2F(1), the feet in one millimetre,
        /// scales them to feet.
        /// </summary>
        private static Pipe Draw(Document doc, PipeType type, PipingSystemType system, XYZ start, XYZ end)
        {
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                Pipe pipe = Pipe.Create(doc, system.Id, type.Id, ElementId.InvalidElementId, start * U.m2F(1), end * U.m2F(1));
                t.Commit();
                return pipe;
            }
        }

        // a pipe's ends (mm) and its connectors' origins (mm), which lie on them
        private static XYZ[] Ends(Pipe pipe) => new[] { ((LocationCurve)pipe.Location).Curve.GetEndPoint(0), ((LocationCurve)pipe.Location).Curve.GetEndPoint(1) }.Select(p => p / U.m2F(1)).ToArray();
        /// <summary>
        /// Compared with Ends as strings, so the two arrays must list the same points in the same
        /// order.
        /// </summary>
        private static XYZ[] ConnectorOrigins(Pipe pipe) => pipe.ConnectorManager.Connectors.Cast<Connector>().Select(c => c.Origin / U.m2F(1)).ToArray();

        // answers the rotation dialog each time it shows, with the next answer
        private static void AnswerRotation(params DialogResult[] answers)
        {
            // Each tick looks for a visible RotationAsker, skips ticks when none is open, and
            // gives the next queued answer to each dialog it finds. After the last answer the
            // timer stops and disposes itself, so later dialogs get no answer from it.
            Queue<DialogResult> queue = new Queue<DialogResult>(answers);
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                RotationAsker asker = Application.OpenForms.OfType<RotationAsker>().FirstOrDefault(f => f.Visible);
                if (asker == null) return;
                asker.DialogResult = queue.Dequeue();
                if (queue.Count == 0) { timer.Stop(); timer.Dispose(); }
            };
            timer.Start();
        }

        [Fact]
        public void ConnectsTwoPipesAtTheirNearestConnectors()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            Pipe first = Draw(uiDoc.Document, type, system, 0, 1000);
            // The second pipe starts 3 mm after the first ends, so 1000 and 1003 are the near
            // pair; farAway starts 29 m beyond.
            Pipe second = Draw(uiDoc.Document, type, system, 1003, 2000);
            Pipe farAway = Draw(uiDoc.Document, type, system, 30000, 31000);

            bool connected = new ModelingHelper(uiDoc).ConnectNearConnectors(new List<Element> { first, second, farAway });

            Assert.True(connected);
            // End searches within 5 mm, so it still finds the connector at 1003 or at 1000
            // whichever pipe was stretched onto the other.
            Assert.True(End(first, 1000).IsConnectedTo(End(second, 1003)));
            // The pipe stretched onto the other's connector ends with its connector on its end.
            Assert.All(new[] { first, second }, pipe => Assert.Equal(Ends(pipe).Select(p => p.ToString()), ConnectorOrigins(pipe).Select(p => p.ToString())));
            // The ends facing away from each other, and the pipe beyond the maximum distance, stay open.
            Assert.False(End(first, 0).IsConnected);
            Assert.False(End(second, 2000).IsConnected);
            Assert.False(End(farAway, 30000).IsConnected);
        }

        [Fact]
        public void BuildsTheWorkingSetFromThePreSelection()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            Pipe first = Draw(uiDoc.Document, type, system, 0, 1000);
            Pipe second = Draw(uiDoc.Document, type, system, 1000, 2000);
            // The ids are selected as second, then first; the working set keeps that order, and
            // its selected item is the first id given, not the pipe drawn first.
            uiDoc.Selection.SetElementIds(new List<ElementId> { second.Id, first.Id });

            ObjectFilter workingSet = new PreSelection(uiDoc).GetWorkingSet(false);

            Assert.Equal(new[] { second.Id, first.Id }, workingSet.ToElementIds());
            Assert.Same(second, workingSet.SelectedItem.Element);
            Assert.True(workingSet.AllowElement(first));
            // A pipe drawn after the working set was read is not part of it, so AllowElement
            // rejects it.
            Assert.False(workingSet.AllowElement(Draw(uiDoc.Document, type, system, 5000, 6000)));
            // The first element preselected is the one read.
            Assert.Equal(second.Id, new PreSelection(uiDoc).GetElement(false).Id);
        }

        [Fact]
        public void TwoPipesAt120DegreesMakeA60DegreeAngle()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            Pipe first = Draw(uiDoc.Document, type, system, new XYZ(0, 0, 0), new XYZ(1000, 0, 0));
            // The second pipe is 1000 mm long at 120° from +X (cos 120° = -0.5, sin 120° = √3/2).
            // GetAngle reports 60, the supplement of the 120° between the two direction vectors,
            // checked to one decimal.
            Pipe second = Draw(uiDoc.Document, type, system, new XYZ(0, 0, 0), new XYZ(-500, 500 * Math.Sqrt(3), 0));
            uiDoc.Selection.SetElementIds(new List<ElementId> { first.Id, second.Id });

            double angle = new RalneFen.Drawing.Segments.SegmentToSegmentAngle().GetAngle(new PreSelection(uiDoc).GetWorkingSet(false));

            Assert.Equal(60, angle, 1);
        }

        [Fact]
        public void AnEmptyPreSelectionGivesAnEmptyWorkingSet()
        {
            UIDocument uiDoc = Building(out _, out _);
            // With nothing selected, the working set and element list are empty and GetElement
            // returns null rather than throwing.
            Assert.Empty(new PreSelection(uiDoc).GetWorkingSet(false));
            Assert.Null(new PreSelection(uiDoc).GetElement(false));
            Assert.Empty(new PreSelection(uiDoc).GetElements(false));
        }

        [Fact]
        public void PickingTheSameElementTwiceGivesOneItem()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            Pipe pipe = Draw(uiDoc.Document, type, system, 0, 1000);
            DrawingManager manager = new DrawingManager(uiDoc);

            // No pick given: the pick is cancelled, the working set stays empty.
            Assert.False(manager.SelectSet("pick", false));
            // Queues the same id twice for the next pick; before any pick was queued, SelectSet
            // returned false.
            uiDoc.Selection.GivePicks(new List<ElementId> { pipe.Id, pipe.Id });
            Assert.True(manager.SelectSet("pick", false));
            // The same element picked twice is one working-set item.
            Assert.Single(manager.WorkingSet);
            Assert.Same(pipe, manager.SelectedElement);
        }

        [Fact]
        public void MovesAPipeOntoAConnectorWithItsConnectors()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            Pipe main = Draw(uiDoc.Document, type, system, 0, 1000);
            Pipe branch = Draw(uiDoc.Document, type, system, new XYZ(0, 3000, 0), new XYZ(0, 4000, 0));
            // the branch's start is moved onto the main pipe's end
            uiDoc.Selection.GivePickAt(branch.Id, new XYZ(0, U.m2F(3000), 0));
            // Pick points are in feet: the branch's own start at (0, 3000 mm) and then the main
            // pipe's end at (1000 mm, 0).
            uiDoc.Selection.GivePickAt(main.Id, new XYZ(U.m2F(1000), 0, 0));

            Result result = new ModelingHelper(uiDoc).MoveToConnector(new List<ElementId> { branch.Id }, false);

            Assert.Equal(Result.Succeeded, result);
            // turned and moved to continue the main pipe, its connectors on its ends
            Assert.Equal(new[] { 1000.0, 0, 0, 2000, 0, 0 }, Ends(branch).SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(v => Math.Round(v, 6)));
            Assert.Equal(Ends(branch).Select(p => p.ToString()), ConnectorOrigins(branch).Select(p => p.ToString()));
            Assert.True(End(branch, 1000).IsConnectedTo(End(main, 1000)));
        }

        [Fact]
        public void CopiesAPipeOntoAConnectorWithConnectorsOfItsOwn()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            Pipe main = Draw(uiDoc.Document, type, system, 0, 1000);
            Pipe branch = Draw(uiDoc.Document, type, system, new XYZ(0, 3000, 0), new XYZ(0, 4000, 0));
            uiDoc.Selection.GivePickAt(branch.Id, new XYZ(0, U.m2F(3000), 0));
            uiDoc.Selection.GivePickAt(main.Id, new XYZ(U.m2F(1000), 0, 0));
            // Cancel answers the single rotation dialog, and the assertions show the copy running
            // along +X from the main pipe's end.
            AnswerRotation(DialogResult.Cancel);

            Result result = new ModelingHelper(uiDoc).CopyRotateConnector(new List<ElementId> { branch.Id });

            Assert.Equal(Result.Succeeded, result);
            // the copy continues the main pipe; the branch and its connectors stay where they were
            Pipe copy = new FilteredElementCollector(uiDoc.Document).OfClass(typeof(Pipe)).Cast<Pipe>().Single(p => p.Id != main.Id && p.Id != branch.Id);
            Assert.Equal(new[] { 1000.0, 0, 0, 2000, 0, 0 }, Ends(copy).SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(v => Math.Round(v, 6)));
            Assert.Equal(Ends(copy).Select(p => p.ToString()), ConnectorOrigins(copy).Select(p => p.ToString()));
            Assert.True(End(copy, 1000).IsConnectedTo(End(main, 1000)));
            Assert.Equal(Ends(branch).Select(p => p.ToString()), ConnectorOrigins(branch).Select(p => p.ToString()));
            Assert.All(branch.ConnectorManager.Connectors.Cast<Connector>(), c => Assert.False(c.IsConnected));
        }

        [Fact]
        public void RotatesPipesAroundAConnectorAndUndoTakesTheRotationBack()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            // This pipe ends at 1000 mm, where the run starts, and is never selected or picked.
            Draw(uiDoc.Document, type, system, 0, 1000);
            Pipe run = Draw(uiDoc.Document, type, system, 1000, 2000);
            Pipe rise = Draw(uiDoc.Document, type, system, new XYZ(2000, 0, 0), new XYZ(2000, 1000, 0));
            ModelingHelper helper = new ModelingHelper(uiDoc);

            // a quarter turn about the run's start connector (facing -X) is kept: the rise now points up
            uiDoc.Selection.SetElementIds(new List<ElementId> { run.Id, rise.Id });
            uiDoc.Selection.GivePickAt(run.Id, new XYZ(U.m2F(1000), 0, 0));
            // Two dialogs are answered in turn. With OK then Cancel the call succeeds and the turn
            // stays: the rise moves from (2000, 1000, 0) to (2000, 0, 1000), a quarter turn about
            // X.
            AnswerRotation(DialogResult.OK, DialogResult.Cancel);
            Assert.Equal(Result.Succeeded, helper.RotateAroundConnector());
            Assert.True(new XYZ(2000, 0, 1000).IsAlmostEqualTo(Ends(rise)[1]));
            Assert.True(new XYZ(2000, 0, 1000).IsAlmostEqualTo(ConnectorOrigins(rise)[1]));

            // one more quarter turn, undone: the rise stays up
            uiDoc.Selection.SetElementIds(new List<ElementId> { run.Id, rise.Id });
            uiDoc.Selection.GivePickAt(run.Id, new XYZ(U.m2F(1000), 0, 0));
            // With OK then Abort the call returns Failed and the rise end stays at (2000, 0,
            // 1000), so the second turn leaves no change.
            AnswerRotation(DialogResult.OK, DialogResult.Abort);
            Assert.Equal(Result.Failed, helper.RotateAroundConnector());
            Assert.True(new XYZ(2000, 0, 1000).IsAlmostEqualTo(Ends(rise)[1]));
            Assert.True(new XYZ(2000, 0, 1000).IsAlmostEqualTo(ConnectorOrigins(rise)[1]));
        }
    }
}
