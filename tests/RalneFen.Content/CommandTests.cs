using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;
using Button = System.Windows.Forms.Button;
using DataGridView = System.Windows.Forms.DataGridView;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// The add-in's model commands run as Revit runs a button's class (IExternalCommand.Execute on the host's
    /// document, after the add-in started against the web stand-in).
    /// </summary>
    [Collection("add-in")]
    public class CommandTests
    {
        internal const string UserConfig = @"Software\Galritra Group\RalneFen\Config\User";

        // the user's settings read at start: a fresh content folder and the active modelling standard (the temp
        // folder is the default one, which each shutdown empties)
        internal static AddinHost StartHost(WebServiceServer server, string standard = "")
        {
            using (Microsoft.Win32.RegistryKey user = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(UserConfig))
            {
                string folder = Path.Combine(Path.GetTempPath(), "content-" + Guid.NewGuid().ToString("N"));
                user.SetValue("ActiveStandard", standard);
                user.SetValue("ContentPath", Path.Combine(folder, "Content") + Path.DirectorySeparatorChar);
            }
            return StandIns.StartAddin(server.BaseUrl);
        }

        // what the served 52_Bocht_PP-HT.rfa holds once downloaded: the pipe fitting with its one type
        internal static void ServeBends(AddinHost host)
        {
            Document bends = new Document("52_Bocht_PP-HT.rfa", true, host.Application) { OwnerFamily = new Family { Name = "52_Bocht_PP-HT", Category = Category.GetCategory(host.Document, BuiltInCategory.OST_PipeFitting) } };
            bends.FamilyManager.NewType("PP-HT bocht 45°");
            host.Application.RegisterDocument(Path.Combine(RalneFen.General.Global.tempPath, "52_Bocht_PP-HT.rfa"), bends);
        }

        private static string WriteModel(string json)
        {
            string path = Path.Combine(Path.GetTempPath(), "content-model-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(path, json);
            return path;
        }

        [Fact]
        public void PlaceContainersForFamilyPlacesEachArticleOfTheSelectedFamilyEachTimeItRuns()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                // the stand-in's containers are NEN ones
                AddinHost host = StartHost(server, "NEN");
                IList<ElementId> model = host.LoadModel(WriteModel(@"{""Elements"": [
                    { ""Class"": ""Family"", ""Name"": ""52_Bocht_PP-HT"", ""Category"": ""OST_PipeFitting"" },
                    { ""Class"": ""FamilySymbol"", ""Name"": ""DN110"", ""Family"": ""52_Bocht_PP-HT"", ""Category"": ""OST_PipeFitting"" },
                    { ""Class"": ""FamilyInstance"", ""Name"": ""Bocht DN110"", ""Symbol"": ""DN110"", ""Location"": [10.0, 5.0, 0.0] } ]}"));
                host.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { model[2] });
                ServeBends(host);

                // run twice in the session: the second run finds the first one's store (and its index) in the temp folder
                foreach (int run in new[] { 1, 2 })
                {
                    Result result = host.RunCommand("RalneFen.Content.PlaceContainersForFamily", out string message, out IList<ElementId> added);

                    Assert.Equal(Result.Succeeded, result);
                    // both articles of the served package, each an instance of the family's type loaded from the blob
                    Assert.Equal(new[] { "52_Bocht_PP-HT", "52_Bocht_PP-HT" }, added.Select(host.Document.GetElement).OfType<FamilyInstance>().Select(f => f.Symbol.Family.Name));
                }
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(UserConfig, false);
        }
        [Fact]
        public void CreatePipeTypeCreatesTheTypeOfTheSystemChosen()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StartHost(server, "NEN");
                // the project template's pipe type and schedule, which a new type is made from
                host.Document.AddElement(new PipeType { Name = "Default" });
                host.Document.AddElement(new PipeScheduleType { Name = "Standard" });
                List<string> offered = new List<string>();
                FormsDriver.WhenOpen("SelectPipeSystem", dialog =>
                {
                    DataGridView grid = FormsDriver.Find<DataGridView>(dialog, "dgvSelectPipeType");
                    grid.ClearSelection();
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        PipeSystemDefinition definition = (PipeSystemDefinition)row.Cells["ObjectDef"].Value;
                        offered.Add(definition.Code);
                        row.Selected = definition.Code == "VWA";
                    }
                    FormsDriver.Find<Button>(dialog, "btnOK").PerformClick();
                });

                Result result = host.RunCommand("RalneFen.Content.CreatePipeType", out string message, out IList<ElementId> added);

                Assert.Equal(Result.Succeeded, result);
                Assert.Contains("HWA", offered);
                // the brand's type of the chosen system (VWA), as its pipe settings name it
                Assert.Equal("Dalrivik PP-HT afvoer", added.Select(host.Document.GetElement).OfType<PipeType>().Select(t => t.Name).Single());
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(UserConfig, false);
        }
        [Fact]
        public void PipeTypesUndoneByALaterEmptyDefinitionAreNotReturned()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StartHost(server, "NEN");
                host.Document.AddElement(new PipeType { Name = "Default" });
                host.Document.AddElement(new PipeScheduleType { Name = "Standard" });
                RalneFen.RevitLayer.RevitLayerGlobal.SetRevitObject(new RalneFen.RevitLayer.RevitObject(host.UIApplication));
                // the served VWA type is made first, then the second system's definition downloads empty
                var systems = new Dictionary<string, string> { { "VWA|0", "Afvoer" }, { RalneFen.General.Global.BlobSettings.CacheBlob + "pipesettings/none.json", "None" } };

                Dictionary<string, ElementId> created = RalneFen.UIRvtLayer.UIMepCurveTypeCreator.CreateMepCurveTypes(systems, false);

                Assert.Empty(new FilteredElementCollector(host.Document).OfClass(typeof(PipeType)).Where(t => t.Name == "Dalrivik PP-HT afvoer"));
                Assert.Empty(created);
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(UserConfig, false);
        }
        [Fact]
        public void AFittingAddedGetsItsArticleDataFromTheUpdater()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                // with the standard NEN active, whose containers the store keeps in their own folder and index
                AddinHost host = StartHost(server, "NEN");
                // the local store holds the containers of the family's served package, as placing its articles leaves them
                string package = Path.Combine(RalneFen.General.Global.tempPath, "52_Bocht_PP-HT.zip");
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(server.BaseUrl + "blob/ralnefen2014/content/2022/NEN/containers/52_Bocht_PP-HT.zip", package);
                }
                var store = new RalneFen.MEPHelper.ContainerStorageHelper(RalneFen.General.Global.GetContentFolder(), false, RalneFen.General.Global.Language, RalneFen.General.Global.StandardName);
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(package))
                {
                    foreach (Ionic.Zip.ZipEntry entry in zip.Entries.Where(e => e.FileName.EndsWith(".json")))
                    {
                        Assert.True(store.AddToStore(Newtonsoft.Json.JsonConvert.DeserializeObject<FamilyContainer>(new StreamReader(entry.OpenReader()).ReadToEnd())));
                    }
                }

                IList<ElementId> model = host.LoadModel(WriteModel(@"{""Elements"": [
                    { ""Class"": ""Family"", ""Name"": ""52_Bocht_PP-HT"", ""Category"": ""OST_PipeFitting"" },
                    { ""Class"": ""FamilySymbol"", ""Name"": ""PP-HT bocht 45°"", ""Family"": ""52_Bocht_PP-HT"", ""Category"": ""OST_PipeFitting"",
                      ""Parameters"": { ""uitvoering_code"": ""MM"", ""druktrap_code"": ""10"" } },
                    { ""Class"": ""FamilyInstance"", ""Name"": ""Bocht 125"", ""Symbol"": ""PP-HT bocht 45°"", ""Location"": [10.0, 5.0, 0.0],
                      ""Parameters"": { ""con 1_RN"": 62.5, ""con 2_RN"": 62.5, ""hoek"": 45.0, ""uitvoering_code"": """" } } ]}"));
                IList<string> ran = host.FireUpdatersForAdded(model);

                Assert.Equal(new[] { "RalneFen Pipe Fitting Updater" }, ran);
                // the article data of the stored container of that size (C1/C2 125, hoek 45) lands on the instance
                Assert.Equal("MM", host.Document.GetElement(model[2]).LookupParameter("uitvoering_code").AsString());
                host.Shutdown();
            }
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(UserConfig, false);
        }
    }
}
