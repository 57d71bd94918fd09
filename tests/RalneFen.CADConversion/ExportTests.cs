/*
 * Builds a document with two pipes meeting at an elbow fitting, runs the Techline export with its
 * modal dialogs answered by a timer, and then opens the written .mmex zip to check its model XML.
 * Global.tempPath and Global.WebUrl are set before the export because it reads them. The selection
 * holds the three elements and the web service runs only for the export call. AnswerDialogs has to
 * be armed before the export starts, since the export blocks on its dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Ionic.Zip;
using RalneFen.CADConversion;
using RalneFen.General;
using RalneFen.RevitLayer;
using RalneFen.Stubs.WebService;
using Xunit;
using Form = System.Windows.Forms.Form;
using View = Autodesk.Revit.DB.View;
using U = RalneFen.Util.Util;

namespace RalneFen.Tests.RalneFenCADConversion
{
    /// <summary>A model of pipes and a fitting exported to a .mmex zip.</summary>
    [Collection("RevitLayerGlobal")]
    public class ExportTests
    {
        [Fact]
        public void ExportsPipesAndAFittingToAModelZip()
        {
            // A fresh folder per run keeps the zip and the service data from earlier runs apart.
            string root = Path.Combine(Path.GetTempPath(), "r14_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Global.tempPath = root;
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            // The host's main window, which the progress window is shown over.
            Form mainWindow = new Form();
            UIApplication uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc), MainWindowHandle = mainWindow.Handle };
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
            PipeType steel = doc.AddElement(new PipeType { Name = "Steel" });
            PipingSystemType heating = doc.AddElement(new PipingSystemType { Name = "Heating" });
            Pipe along, up;
            FamilyInstance elbow;
            using (Transaction t = new Transaction(doc, "draw"))
            {
                t.Start();
                along = Pipe.Create(doc, heating.Id, steel.Id, ElementId.InvalidElementId, XYZ.Zero, new XYZ(U.m2F(1000), 0, 0));
                // The second pipe starts at (U.m2F(1000),0,0), where the first one ends, and runs
                // 800 along Y, so the two meet at a corner.
                up = Pipe.Create(doc, heating.Id, steel.Id, ElementId.InvalidElementId, new XYZ(U.m2F(1000), U.m2F(0), U.m2F(0)), new XYZ(U.m2F(1000), U.m2F(800), 0));
                Family family = doc.AddElement(new Family { Name = "Elbow", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeFitting) });
                FamilySymbol symbol = doc.AddElement(new FamilySymbol { Name = "DN50", Family = family, Category = family.Category });
                symbol.Activate();
                elbow = doc.Create.NewFamilyInstance(new XYZ(U.m2F(1000), 0, 0), symbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                elbow.MEPModel = new MEPModel { ConnectorManager = new ConnectorManager(elbow) };
                // Both elbow connectors sit at the corner point that the two pipe ends share.
                Connector c1 = elbow.MEPModel.ConnectorManager.Add(new Connector(elbow, Domain.DomainPiping, Transform.CreateTranslation(new XYZ(U.m2F(1000), 0, 0))));
                Connector c2 = elbow.MEPModel.ConnectorManager.Add(new Connector(elbow, Domain.DomainPiping, Transform.CreateTranslation(new XYZ(U.m2F(1000), 0, 0))));
                // Connector 1 of along and connector 0 of up are the ends joined to the elbow; the
                // export reads these links when it writes each segment's connectors.
                along.ConnectorManager.Lookup(1).ConnectTo(c1);
                up.ConnectorManager.Lookup(0).ConnectTo(c2);
                t.Commit();
            }
            uiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { along.Id, elbow.Id, up.Id });
            string fileName = Path.Combine(root, "building.mmex");

            Result result;
            // The service keeps its data under root and is disposed as soon as the export returns.
            using (WebServiceServer server = StandIns.StartWebService(Path.Combine(root, "data")))
            {
                Global.WebUrl = server.BaseUrl;
                // Export2Techline only returns once its dialogs close, so the dialogs are answered
                // from the timer while it runs.
                result = AnswerDialogs(fileName, () => new RalneFenExport(uiApp).Export2Techline());
            }

            Assert.Equal(Result.Succeeded, result);
            using (ZipFile zip = ZipFile.Read(fileName))
            {
                XmlDocument model = new XmlDocument();
                using (MemoryStream stream = new MemoryStream())
                {
                    zip["ralnefen model.xml"].Extract(stream);
                    // Extract leaves the stream at its end, so it is rewound before Load reads it.
                    stream.Position = 0;
                    model.Load(stream);
                }

                Assert.Equal("5.2.0", model.DocumentElement.GetAttribute("version"));
                // The pipes are segments, each with its two connectors; the fitting is a block.
                var segments = model.SelectNodes("//DrawingSegments/DrawingObject").Cast<XmlElement>().ToList();
                // Segments must appear in the order along, then up, each tagged with its Revit
                // element id as text.
                Assert.Equal(new[] { along.Id.IntegerValue, up.Id.IntegerValue }.Select(i => i.ToString()), segments.Select(e => e.GetAttribute("elementId")));
                // The query also matches Conn.3, so the check proves that a segment has exactly
                // Conn.1 and Conn.2 and no third connector.
                Assert.All(segments, e => Assert.Equal(new[] { "GARDENIA.Flexline.Conn.1", "GARDENIA.Flexline.Conn.2" },
                    e.SelectNodes(".//GARDENIA.Flexline.Conn.1 | .//GARDENIA.Flexline.Conn.2 | .//GARDENIA.Flexline.Conn.3").Cast<XmlNode>().Select(n => n.Name).Distinct().OrderBy(n => n)));
                XmlElement block = (XmlElement)model.SelectSingleNode("//AcadBlocks/DrawingObject");
                Assert.Equal(elbow.Id.IntegerValue.ToString(), block.GetAttribute("elementId"));
                Assert.Equal("Elbow.dwg", ((XmlElement)block.SelectSingleNode("Block")).GetAttribute("name"));
                // No symbol was written, so the archive holds no symbols library.
                Assert.Null(zip["symbols library.xml"]);
            }
        }

        /// <summary>OK on the export settings; the save dialog gets the file name and its Save button.</summary>
        private static T AnswerDialogs<T>(string fileName, Func<T> action)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which the modal dialogs
            // keep pumping while action blocks.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because answering a dialog closes it and changes
                    // OpenForms while the loop runs.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (form is ExportSettings)
                        {
                            form.DialogResult = DialogResult.OK;
                            continue;
                        }

                        // The save dialog is found by what it holds rather than by type: a combo
                        // box whose text begins with the document name "Building" and a button
                        // reading Save once the & mnemonic is removed.
                        List<Control> controls = All(form).ToList();
                        ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(c => c.Text.StartsWith("Building"));
                        Button save = controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
                        if (name != null && save != null)
                        {
                            name.Text = fileName;
                            // Nothing is done until both controls exist, so a tick that comes
                            // while the dialog is still being built just waits for the next one.
                            save.PerformClick();
                        }
                    }
                };
                timer.Start();
                // The timer is disposed only after action returns, so it keeps answering every
                // dialog the export opens.
                return action();
            }
        }

        /// <summary>
        /// Walks depth first, yielding each child before that child's own children.
        /// </summary>
        private static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
