using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.Drawing;
using RalneFen.RevitLayer;
using Xunit;
using View = Autodesk.Revit.DB.View;
using U = RalneFen.Util.Util;

namespace RalneFen.Tests.R033
{
    /// <summary>R13: modelling helpers on a stand-in model of pipes.</summary>
    [Collection("RevitLayerGlobal")]
    public class ModelingTests
    {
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

        private static Connector End(Pipe pipe, double x) =>
            pipe.ConnectorManager.Connectors.Cast<Connector>().Single(c => Math.Abs(U.F2m(c.Origin.X) - x) < 5);

        [Fact]
        public void ConnectsTwoPipesAtTheirNearestConnectors()
        {
            UIDocument uiDoc = Building(out PipeType type, out PipingSystemType system);
            Pipe first = Draw(uiDoc.Document, type, system, 0, 1000);
            Pipe second = Draw(uiDoc.Document, type, system, 1003, 2000);
            Pipe farAway = Draw(uiDoc.Document, type, system, 30000, 31000);

            bool connected = new ModelingHelper(uiDoc).ConnectNearConnectors(new List<Element> { first, second, farAway });

            Assert.True(connected);
            Assert.True(End(first, 1000).IsConnectedTo(End(second, 1003)));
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
            uiDoc.Selection.SetElementIds(new List<ElementId> { second.Id, first.Id });

            ObjectFilter workingSet = new PreSelection(uiDoc).GetWorkingSet(false);

            Assert.Equal(new[] { second.Id, first.Id }, workingSet.ToElementIds());
            Assert.Same(second, workingSet.SelectedItem.Element);
            Assert.True(workingSet.AllowElement(first));
            Assert.False(workingSet.AllowElement(Draw(uiDoc.Document, type, system, 5000, 6000)));
            // The first element preselected is the one read.
            Assert.Equal(second.Id, new PreSelection(uiDoc).GetElement(false).Id);
        }

        [Fact]
        public void AnEmptyPreSelectionGivesAnEmptyWorkingSet()
        {
            UIDocument uiDoc = Building(out _, out _);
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
            uiDoc.Selection.GivePicks(new List<ElementId> { pipe.Id, pipe.Id });
            Assert.True(manager.SelectSet("pick", false));
            // The same element picked twice is one working-set item.
            Assert.Single(manager.WorkingSet);
            Assert.Same(pipe, manager.SelectedElement);
        }
    }
}
