using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.Definitions;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.R031
{
    /// <summary>Job A7 with configuration, cancelled in the family dialog.</summary>
    [Collection("031 add-in")]
    public class PlacementCancelTests
    {
        /// <summary>Everything the placement did before the dialog (the family loaded, its type, the configuration view and the
        /// temporary instance) is rolled back with its transaction group: the model is as it was.</summary>
        [Fact]
        public void CancelInTheFamilyDialogLeavesTheModelAsItWas()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = CommandTests.StartHost(server);
                RalneFen.RevitLayer.RevitLayerGlobal.SetRevitObject(new RalneFen.RevitLayer.RevitObject(host.UIApplication));
                CommandTests.ServeBends(host);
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
