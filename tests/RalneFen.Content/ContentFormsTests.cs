/*
 * Drives ManageSearchFavorites, the InputBox it opens and CBNLSearch's browser, as a user would.
 * Each test points Global.ConfigPath at its own folder. Actions on a modal dialog run inside its
 * Shown handler, and a nested dialog's handler is registered with FormsDriver.WhenOpen before the
 * click that opens it. The last test runs three add-in sessions in a row to show that favourites
 * persist through the config folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalneFen.Content;
using RalneFen.Content.Forms;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>The add-in's own dialogs, driven under Xvfb as the user would.</summary>
    [Collection("add-in")]
    public class ContentFormsTests
    {
        public ContentFormsTests()
        {
            // A unique folder per test, with its User Data subfolder, keeps the saved favourites
            // and mapping files from leaking between tests.
            Global.ConfigPath = Path.Combine(Path.GetTempPath(), "content-forms-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Global.ConfigPath, "User Data"));
        }

        [Fact]
        public void FavouriteRenamedInTheDialogAndCancelRestoresTheOriginal()
        {
            SearchFavorites favorites = new SearchFavorites();
            favorites.GroupDictionary["Pumps"] = 10;
            // The favourite's GroupName matches the group key set just above.
            favorites.Favorites.Add(new SearchFavorite { FavoriteGuid = "f1", Name = "Circulators", GroupName = "Pumps", OrderNumber = 1 });

            using (ManageSearchFavorites dialog = new ManageSearchFavorites { SearchFavorites = favorites })
            {
                string listedAfterRename = null;
                string nameAfterRename = null;
                // Shown fires once the modal dialog is up, so the whole sequence runs inside
                // ShowDialog.
                dialog.Shown += (sender, e) =>
                {
                    ListView list = FormsDriver.Find<ListView>(dialog, "lvFavorites");
                    list.Items[0].Selected = true;
                    FormsDriver.WhenOpen("InputBox", box =>
                    {
                        box.Controls.OfType<TextBox>().Single().Text = "Heat pumps";
                        box.AcceptButton.PerformClick();
                    });
                    FormsDriver.Find<Button>(dialog, "btnEdit").PerformClick();
                    // Both are read before Cancel, to show that the rename had reached the list
                    // and the dialog's data.
                    listedAfterRename = list.Items[0].Text;
                    nameAfterRename = dialog.SearchFavorites.Favorites[0].Name;
                    FormsDriver.Find<Button>(dialog, "btnCancel").PerformClick();
                };

                // ShowDialog returns only after the handler clicks Cancel.
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Equal("Heat pumps", listedAfterRename);
                Assert.Equal("Heat pumps", nameAfterRename);
                // Cancel puts back the snapshot taken when the dialog opened
                Assert.Equal("Circulators", dialog.SearchFavorites.Favorites[0].Name);
                // The caller's object still holds the rename, while the dialog's SearchFavorites
                // is back to the original, so Cancel replaces the dialog's property rather than
                // undoing the object passed in.
                Assert.Equal("Heat pumps", favorites.Favorites[0].Name);
            }
        }

        [Fact]
        public void CbnlClassPickedInTheBrowserIsMappedToItsEtimClass()
        {
            // Three cbclass entries are written, one with no value attribute.
            File.WriteAllText(Path.Combine(Global.ConfigPath, "User Data", "CBNL-Etim.xml"),
                "<Mapping><CBNL><cbclass value=\"https://cbnl.example/class/pump\">EC010101</cbclass>" +
                "<cbclass value=\"https://cbnl.example/class/valve\">EC011343</cbclass><cbclass>EC000000</cbclass></CBNL></Mapping>");
            CBNLSearch search = new CBNLSearch();

            FormsDriver.WhenOpen("CBNLBrowser", browser =>
            {
                ListBox classes = browser.Controls.OfType<ListBox>().Single();
                // Only the two entries with a value are listed.
                Assert.Equal(2, classes.Items.Count);
                // Picking the valve class maps to its value, EC011343.
                classes.SelectedItem = "https://cbnl.example/class/valve";
                browser.AcceptButton.PerformClick();
            });
            Assert.Equal("EC011343", search.GetEtimClass());
            Assert.Equal("https://cbnl.example/class/valve", search.CBNLClass);

            // closed without a choice: no class, and the remembered CBNL class is cleared
            FormsDriver.WhenOpen("CBNLBrowser", browser => browser.Close());
            Assert.Equal(string.Empty, search.GetEtimClass());
            Assert.Equal(string.Empty, search.CBNLClass);
        }

        [Fact]
        public void FavouritesSavedInOneSessionAreListedInTheNextAndOnesDeletedAreGoneInTheOneAfter()
        {
            // The add-in reads ConfigPath from this registry key at start, so every session below
            // shares the test's folder.
            using (Microsoft.Win32.RegistryKey user = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(CommandTests.UserConfig))
            {
                user.SetValue("ConfigPath", Global.ConfigPath);
            }
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost session = StandIns.StartAddin(server.BaseUrl);
                // the search browser's "add to favourites": its filter named, in a new group, saved and kept with OK
                using (ManageSearchFavorites dialog = new ManageSearchFavorites { NewAzureSearchFilter = new AzureSearchFilter { FreeQuery = "bocht" }, SearchFavorites = ContentGlobal.SearchFavorites })
                {
                    dialog.Shown += (sender, e) =>
                    {
                        FormsDriver.WhenOpen("InputBox", box =>
                        {
                            box.Controls.OfType<TextBox>().Single().Text = "Fittings";
                            box.AcceptButton.PerformClick();
                        });
                        // Add Group opens the InputBox, whose handler names the group Fittings
                        // before the favourite is saved.
                        FormsDriver.Find<Button>(dialog, "btnAddGroup").PerformClick();
                        FormsDriver.Find<Button>(dialog, "btnSave").PerformClick();
                        FormsDriver.Find<Button>(dialog, "btnOK").PerformClick();
                    };
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                }
                session.Shutdown();

                // the next session is a new Revit process: nothing of the last one is in memory
                ContentGlobal.SearchFavorites = null;
                session = StandIns.StartAddin(server.BaseUrl);
                using (ManageSearchFavorites dialog = new ManageSearchFavorites { SearchFavorites = ContentGlobal.SearchFavorites })
                {
                    string[] listed = null;
                    dialog.Shown += (sender, e) =>
                    {
                        ListView list = FormsDriver.Find<ListView>(dialog, "lvFavorites");
                        listed = list.Items.Cast<ListViewItem>().Select(item => item.Group.Header + "/" + item.Text).ToArray();
                        // then deleted, and kept with OK
                        list.Items[0].Selected = true;
                        FormsDriver.Find<Button>(dialog, "btnDelete").PerformClick();
                        FormsDriver.Find<Button>(dialog, "btnOK").PerformClick();
                    };
                    dialog.ShowDialog();
                    // The favourite is listed under the group it was saved in and named after its
                    // query.
                    Assert.Equal(new[] { "Fittings/bocht" }, listed);
                }
                session.Shutdown();

                // the session after that no longer has it
                ContentGlobal.SearchFavorites = null;
                session = StandIns.StartAddin(server.BaseUrl);
                // The delete kept with OK in the second session was written out, so the third
                // finds no favourites.
                Assert.Empty(ContentGlobal.SearchFavorites.Favorites);
                session.Shutdown();
            }
            // Passing false means no exception is thrown if the key is already gone.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }
    }
}
