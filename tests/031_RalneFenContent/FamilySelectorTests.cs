using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Content;
using RalneFen.Definitions;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.R031
{
    /// <summary>
    /// The family selector (job A8): its Load all button queues the action and closes the window, and the add-in's
    /// idling handler runs it on Revit's next idle call, loading the family's type from the stand-in's blob.
    /// (Nothing in the add-in opens the selector or subscribes the handler yet: the test does both with their own members.)
    /// </summary>
    [Collection("031 add-in")]
    public class FamilySelectorTests
    {
        private const string UserConfig = @"Software\Galritra Group\RalneFen\Config\User";
        private static readonly string Manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RalneFen.Content.addin");
        private static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void LoadAllLoadsTheContainersTypesOnTheNextIdleCall()
        {
            using (WebServiceServer server = new WebServiceServer(FreePort(), DataFolder))
            {
                server.Start();
                AddinHost.WriteAddinConfiguration(server.BaseUrl);
                AddinHost.PrepareRevitProfile();
                using (Microsoft.Win32.RegistryKey user = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(UserConfig))
                {
                    user.SetValue("TempPath", Path.Combine(Path.GetTempPath(), "031-" + Guid.NewGuid().ToString("N"), "Temp") + @"\");
                }
                AddinHost host = new AddinHost(Manifest);
                Assert.Equal(Result.Succeeded, host.Startup());
                Level level = host.Document.AddElement(new Level { Name = "Level 1" });
                host.Document.ActiveView = host.Document.AddElement(new View { Name = "Level 1", LevelId = level.Id });
                RalneFen.RevitLayer.RevitLayerGlobal.SetRevitObject(new RalneFen.RevitLayer.RevitObject(host.UIApplication));
                Document bends = new Document("52_Bocht_PP-HT.rfa", true, host.Application) { OwnerFamily = new Family { Name = "52_Bocht_PP-HT", Category = Category.GetCategory(host.Document, BuiltInCategory.OST_PipeFitting) } };
                bends.FamilyManager.NewType("PP-HT bocht 45°");
                host.Application.RegisterDocument(Path.Combine(RalneFen.General.Global.tempPath, "52_Bocht_PP-HT.rfa"), bends);
                List<FamilyContainer> containers = new[] { "110", "125" }.Select(size => new FamilyContainer
                {
                    FamilyName = "52_Bocht_PP-HT",
                    TypeName = "PP-HT bocht 45°",
                    Description = "Bocht PP-HT 45° DN" + size,
                    Path = "%contentblob%%rvtversion%/%standard%families/",
                    StandardName = "NEN",
                    ParameterValues = new Dictionary<string, string> { { "hoek", "45" } },
                }).ToList();

                ContentGlobal.IdlingActions.Clear(); // what earlier tests' windows left queued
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
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(UserConfig, false);
        }
    }
}
