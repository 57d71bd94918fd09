using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.Definitions;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// The family selector: its buttons queue their action, and the add-in's idling handler runs it
    /// on Revit's next idle call with the family's type from the stand-in's blob.
    /// (Nothing in the add-in opens the selector or subscribes the handler yet: the test does both with their own members.)
    /// </summary>
    [Collection("add-in")]
    public class FamilySelectorTests
    {
        // the add-in started with the served bends family, the selector's windows acting on the active document
        internal static AddinHost StartWithBends(WebServiceServer server)
        {
            AddinHost host = CommandTests.StartHost(server);
            RalneFen.RevitLayer.RevitLayerGlobal.SetRevitObject(new RalneFen.RevitLayer.RevitObject(host.UIApplication));
            CommandTests.ServeBends(host);
            ContentGlobal.IdlingActions.Clear(); // what earlier tests' windows left queued
            return host;
        }

        [Fact]
        public void LoadAllLoadsTheContainersTypesOnTheNextIdleCall()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StartWithBends(server);
                List<FamilyContainer> containers = new[] { "110", "125" }.Select(size => new FamilyContainer
                {
                    FamilyName = "52_Bocht_PP-HT",
                    TypeName = "PP-HT bocht 45°",
                    Description = "Bocht PP-HT 45° DN" + size,
                    Path = "%contentblob%%rvtversion%/%standard%families/",
                    StandardName = "NEN",
                    ParameterValues = new Dictionary<string, string> { { "hoek", "45" } },
                }).ToList();

                using (FamilySelector selector = new FamilySelector(containers, new Dictionary<FamilyContainer, IList<FamilyContainer>>(), "DALRIVIK"))
                {
                    selector.Show();
                    // Place all is for the maker's own domain only; Load all is every user's
                    Assert.False(FormsDriver.Find<System.Windows.Forms.Button>(selector, "btnPlaceAll").Visible);
                    FormsDriver.Find<System.Windows.Forms.Button>(selector, "btnLoad").PerformClick();
                }
                // closing queued the handler's own removal behind the action
                Assert.Equal(new[] { ContentIdlingActionType.LoadFamilies, ContentIdlingActionType.Dispose }, ContentGlobal.IdlingActions.Select(a => a.ContentIdlingActionType).ToArray());
                host.UIApplication.Idling += ContentIdlingHandler.GetIdlingHandler();
                host.UIApplication.RaiseIdling();

                FamilySymbol loaded = new FilteredElementCollector(host.Document).OfType<FamilySymbol>().Single();
                Assert.Equal("52_Bocht_PP-HT", loaded.Family.Name);
                Assert.Equal("PP-HT bocht 45°", loaded.Name);
                host.UIApplication.RaiseIdling();
                Assert.Empty(ContentGlobal.IdlingActions);
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }

        /// <summary>The selector's Place queues the chosen container and the next idle call places it where the user clicks.</summary>
        [Fact]
        public void PlacePlacesTheChosenContainerAtThePointPicked()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StartWithBends(server);
                FamilyContainer container = new FamilyContainer
                {
                    FamilyName = "52_Bocht_PP-HT",
                    TypeName = "PP-HT bocht 45°",
                    Description = "Bocht PP-HT 45° DN110",
                    Path = "%contentblob%%rvtversion%/%standard%families/",
                    StandardName = "NEN",
                };

                using (FamilySelector selector = new FamilySelector(new[] { container }, new Dictionary<FamilyContainer, IList<FamilyContainer>>(), "DALRIVIK"))
                {
                    selector.Show();
                    CodersLab.Windows.Controls.TreeView tree = FormsDriver.Find<CodersLab.Windows.Controls.TreeView>(selector, "tvwItems");
                    tree.SelectedNode = tree.Nodes.Cast<System.Windows.Forms.TreeNode>().SelectMany(node => new[] { node }.Concat(node.Nodes.Cast<System.Windows.Forms.TreeNode>())).First(node => node.Tag == container);
                    FormsDriver.Find<System.Windows.Forms.Button>(selector, "btnOK").PerformClick();
                    Assert.Equal(new[] { ContentIdlingActionType.PlaceFamilyContainer }, ContentGlobal.IdlingActions.Select(a => a.ContentIdlingActionType).ToArray());
                    host.UIApplication.Idling += ContentIdlingHandler.GetIdlingHandler();
                    host.UIApplication.ActiveUIDocument.Selection.GivePoints(new XYZ(3, 4, 0));
                    host.UIApplication.RaiseIdling();
                }

                FamilyInstance placed = new FilteredElementCollector(host.Document).OfType<FamilyInstance>().Single();
                Assert.Equal("PP-HT bocht 45°", placed.Symbol.Name);
                Assert.True(new XYZ(3, 4, 0).IsAlmostEqualTo(((LocationPoint)placed.Location).Point));
                host.UIApplication.RaiseIdling();
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }

        /// <summary>When the blob lacks the family: nothing is placed and the error dialog names the file that failed.</summary>
        [Fact]
        public void AFamilyTheBlobLacksShowsTheDownloadErrorWithTheFileName()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StartWithBends(server);
                FamilyContainer container = new FamilyContainer
                {
                    FamilyName = "52_Bocht_PVC",
                    TypeName = "PVC bocht 45°",
                    Path = "%contentblob%%rvtversion%/%standard%families/",
                    StandardName = "NEN",
                };
                TaskDialog.Shown.Clear();

                Result result = new Placement(host.UIApplication).PlaceFamilyContainer("FLX", string.Empty, container);

                Assert.Equal(Result.Failed, result);
                Assert.Empty(new FilteredElementCollector(host.Document).OfType<FamilyInstance>());
                Assert.Equal("Error: Error downloading file 52_Bocht_PVC.rfa", Assert.Single(TaskDialog.Shown));
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }

        /// <summary>With configuration: a container whose UI configuration allows input opens the family dialog on a
        /// temporary instance; the value edited there stays on the instance, which is kept and handed on for placement.</summary>
        [Fact]
        public void AConfigurableContainerKeepsTheValueEditedInTheFamilyDialog()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StartWithBends(server);
                // the project's 3D view type (the temporary configuration view's) and its instance parameter on
                // pipe fittings that the configuration offers
                host.Document.AddElement(new ViewFamilyType { Name = "3D View", ViewFamily = ViewFamily.ThreeDimensional });
                using (Transaction bind = new Transaction(host.Document, "bind"))
                {
                    bind.Start();
                    CategorySet fittings = new CategorySet();
                    fittings.Insert(Category.GetCategory(host.Document, BuiltInCategory.OST_PipeFitting));
                    host.Document.ParameterBindings.Insert(new InternalDefinition("hoek", SpecTypeId.String.Text), new InstanceBinding(fittings));
                    bind.Commit();
                }
                FamilyContainer container = new FamilyContainer
                {
                    FamilyName = "52_Bocht_PP-HT",
                    TypeName = "PP-HT bocht 45°",
                    Path = RalneFen.General.Global.BlobSettings.ContentBlob + "%rvtversion%/%standard%families/",
                    StandardName = "NEN",
                    FamilyUIConfiguration = new FamilyConfigurationSettings
                    {
                        ParameterGroups = { new UIParameterGroup { FamilyParameters = new List<UIFamilyParameter> { new UIFamilyParameter { Name = "hoek", IsInputAllowed = true } } } },
                    },
                };
                FormsDriver.WhenOpen("FamilyConfigForm", dialog =>
                {
                    System.Windows.Forms.DataGridView grid = dialog.Controls.OfType<System.Windows.Forms.DataGridView>().Single();
                    grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Single(row => (string)row.Cells["Name"].Value == "hoek").Cells["Value"].Value = "30";
                    ((System.Windows.Forms.Button)dialog.AcceptButton).PerformClick();
                });

                Placement placement = new Placement(host.UIApplication);
                Result result = placement.PlaceFamilyContainer("FLX", string.Empty, container);

                Assert.Equal(Result.Succeeded, result);
                FamilyInstance configured = new FilteredElementCollector(host.Document).OfType<FamilyInstance>().Single();
                Assert.Equal("30", configured.LookupParameter("hoek").AsString());
                Assert.Equal(new[] { configured.Id }, host.UIApplication.ActiveUIDocument.Selection.GetElementIds());
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }

        /// <summary>With configuration, cancelled in the family dialog: everything the placement did before the dialog
        /// (the family loaded, its type, the configuration view and the temporary instance) is rolled back with its
        /// transaction group, and the model is as it was.</summary>
        [Fact]
        public void CancelInTheFamilyDialogLeavesTheModelAsItWas()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StartWithBends(server);
                host.Document.AddElement(new ViewFamilyType { Name = "3D View", ViewFamily = ViewFamily.ThreeDimensional });
                ICollection<ElementId> before = new FilteredElementCollector(host.Document).ToElementIds();
                FamilyContainer container = new FamilyContainer
                {
                    FamilyName = "52_Bocht_PP-HT",
                    TypeName = "PP-HT bocht 45°",
                    Path = RalneFen.General.Global.BlobSettings.ContentBlob + "%rvtversion%/%standard%families/",
                    StandardName = "NEN",
                    FamilyUIConfiguration = new FamilyConfigurationSettings
                    {
                        ParameterGroups = { new UIParameterGroup { FamilyParameters = new List<UIFamilyParameter> { new UIFamilyParameter { Name = "hoek", IsInputAllowed = true } } } },
                    },
                };
                FormsDriver.WhenOpen("FamilyConfigForm", dialog => ((System.Windows.Forms.Button)dialog.CancelButton).PerformClick());

                Result result = new Placement(host.UIApplication).PlaceFamilyContainer("FLX", string.Empty, container);

                Assert.Equal(Result.Failed, result);
                Assert.Equal(before, new FilteredElementCollector(host.Document).ToElementIds());
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }
    }
}
