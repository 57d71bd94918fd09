/*
 * Tests SearchHelper against the Revit profiles folder under the user's application data. They
 * write Revit.ini files with a [Directories] section and check which lookup-table and IES folders
 * are read from them. They also check the default folder and the failure when a version has no
 * setting. Two tests start a local web service and an add-in host: one checks the type list a
 * picker form shows from a served type catalogue, and one checks the download of the lookup tables
 * named in a container's parameters into the folder that Revit.ini names. The tests share the
 * profiles folder and the Revit.ini files, and the collection attribute keeps them from running in
 * parallel with other tests in the "add-in" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalneFen.Content;
using RalneFen.Definitions;
using RalneFen.Stubs.RevitHost;
using RalneFen.Stubs.WebService;
using Xunit;

namespace RalneFen.Tests.RalneFenContent
{
    /// <summary>
    /// Where the family helpers find Revit's lookup tables and IES files (Revit.ini of that version), the
    /// types of a family's type catalogue in the store, and the lookup tables a container asks for.
    /// </summary>
    [Collection("add-in")]
    public class SearchHelperTests
    {
        // the Revit profiles folder as the add-in names it (a Windows path under %APPDATA%)
        private static readonly string Profiles = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Autodesk\Revit\";

        [Fact]
        public void LookupTableAndIesLocationsComeFromTheRevitIniOfThatVersion()
        {
            string profile = Path.Combine(Profiles, "Autodesk Revit 2031");
            Directory.CreateDirectory(profile);
            // Both keys sit under [Directories] with CRLF line ends, and the getters return the
            // values exactly as written, so a path in forward-slash form passes through unchanged.
            File.WriteAllText(profile + @"\Revit.ini", "[Directories]\r\nLookupTableLocation=/data/lookup\r\nIESFileLocation=/data/ies\r\n");

            Assert.Equal("/data/lookup", SearchHelper.GetLookupTableLocation("2031"));
            Assert.Equal("/data/ies", SearchHelper.GetIESLocation("2031"));
        }

        [Fact]
        public void WithoutASettingNewerVersionsUseTheDefaultFolderAndOlderOnesFail()
        {
            // Only the profiles root is created, so neither version has a Revit.ini of its own.
            Directory.CreateDirectory(Profiles);
            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            // The default keeps the fixed "RVT 2015" folder name whatever version is asked for,
            // here 2098, while 2013 makes both getters throw; Assert.Throws accepts only the exact
            // Exception type, not a subclass.
            Assert.Equal(Path.Combine(common, @"AutoDesk\RVT 2015\Lookup Tables"), SearchHelper.GetLookupTableLocation("2098"));
            Assert.Equal(Path.Combine(common, @"AutoDesk\RVT 2015\IES"), SearchHelper.GetIESLocation("2098"));
            Assert.Throws<Exception>(() => SearchHelper.GetLookupTableLocation("2013"));
            Assert.Throws<Exception>(() => SearchHelper.GetIESLocation("2013"));
        }

        [Fact]
        public void TheTypePickerListsTheTypesOfTheServedTypeCatalogue()
        {
            using (WebServiceServer server = StandIns.StartWebService())
            {
                // Starts a host configured for the NEN standard, whose per-user configuration key
                // is deleted after the using block.
                AddinHost host = CommandTests.StartHost(server, "NEN");
                // as the add-in's commands do before they load content
                RalneFen.RevitLayer.RevitLayerGlobal.SetRevitObject(new RalneFen.RevitLayer.RevitObject(host.UIApplication));
                List<string> listed = null;
                // Runs when the type-list form opens: it records the text of every list entry,
                // selects the second entry (index 1) and presses the accept button, so the call
                // below returns that one type.
                FormsDriver.WhenOpen("frmTypeList", picker =>
                {
                    System.Windows.Forms.ListBox types = picker.Controls.OfType<System.Windows.Forms.ListBox>().Single();
                    listed = types.Items.Cast<object>().Select(item => item.ToString()).ToList();
                    types.SetSelected(1, true);
                    picker.AcceptButton.PerformClick();
                });

                // The result joins the family path and the chosen type name with '|': index 1 of
                // the listed types gives "families/52_Bocht_PP-HT|PP-HT bocht 45 DN125".
                IList<string> chosen = SearchHelper.SelectFamiliesUsingTypeCatalog("52_Bocht_PP-HT", "families/52_Bocht_PP-HT", false);

                // the catalogue of the version, culture and standard in use (content/2022/en/NEN/families)
                Assert.Equal(new[] { "PP-HT bocht 45 DN110", "PP-HT bocht 45 DN125", "PP-HT bocht 45 DN160" }, listed);
                Assert.Equal(new[] { "families/52_Bocht_PP-HT|PP-HT bocht 45 DN125" }, chosen);
                host.Shutdown();
            }
            // Passing false means a key that is already gone raises no error.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(CommandTests.UserConfig, false);
        }

        [Fact]
        public void TheLookupTablesAContainerAsksForAreSavedInRevitsLookupFolder()
        {
            string ini = Path.Combine(Profiles, "Autodesk Revit 2022") + @"\Revit.ini";
            using (WebServiceServer server = StandIns.StartWebService())
            {
                AddinHost host = StandIns.StartAddin(server.BaseUrl);
                // The 2022 Revit.ini is read after the add-in starts and before it is overwritten,
                // and the finally block writes this text back so later tests see the earlier
                // content.
                string kept = File.ReadAllText(ini);
                // Revit's lookup table folder, as its Revit.ini names it
                string lookupFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "content-lookup-" + Guid.NewGuid().ToString("N"))).FullName;
                // Only LookupTableLocation is written, pointing at a new temp folder with a unique
                // name, so the downloaded file cannot be confused with an older one.
                File.WriteAllText(ini, "[Directories]\r\nLookupTableLocation=" + lookupFolder + "\r\n");
                try
                {
                    // The single CSV name under LookupTables2Download is the request; after
                    // GetLookupTables the file is in lookupFolder and the key has been removed
                    // from ParameterValues.
                    FamilyContainer container = new FamilyContainer { FamilyName = "52_Bocht_PP-HT", ParameterValues = new Dictionary<string, string> { ["LookupTables2Download"] = "Elbow PP-HT.csv" } };
                    SearchHelper.GetLookupTables(container);

                    Assert.StartsWith("Size,ND##length##millimeters", File.ReadAllText(Path.Combine(lookupFolder, "Elbow PP-HT.csv")));
                    Assert.False(container.ParameterValues.ContainsKey("LookupTables2Download"));
                }
                finally
                {
                    File.WriteAllText(ini, kept);
                }
                host.Shutdown();
            }
        }
    }
}
