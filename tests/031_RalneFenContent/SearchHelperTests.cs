using System;
using System.IO;
using RalneFen.Content;
using Xunit;

namespace RalneFen.Tests.R031
{
    /// <summary>Job A13: where the family helpers find Revit's lookup tables and IES files (Revit.ini of that version).</summary>
    [Collection("031 add-in")]
    public class SearchHelperTests
    {
        // the Revit profiles folder as the add-in names it (a Windows path under %APPDATA%)
        private static readonly string Profiles = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Autodesk\Revit\";

        [Fact]
        public void LookupTableAndIesLocationsComeFromTheRevitIniOfThatVersion()
        {
            string profile = Path.Combine(Profiles, "Autodesk Revit 2031");
            Directory.CreateDirectory(profile);
            File.WriteAllText(profile + @"\Revit.ini", "[Directories]\r\nLookupTableLocation=/data/lookup\r\nIESFileLocation=/data/ies\r\n");

            Assert.Equal("/data/lookup", SearchHelper.GetLookupTableLocation("2031"));
            Assert.Equal("/data/ies", SearchHelper.GetIESLocation("2031"));
        }

        [Fact]
        public void WithoutASettingNewerVersionsUseTheDefaultFolderAndOlderOnesFail()
        {
            Directory.CreateDirectory(Profiles);
            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            Assert.Equal(Path.Combine(common, @"AutoDesk\RVT 2015\Lookup Tables"), SearchHelper.GetLookupTableLocation("2098"));
            Assert.Equal(Path.Combine(common, @"AutoDesk\RVT 2015\IES"), SearchHelper.GetIESLocation("2098"));
            Assert.Throws<Exception>(() => SearchHelper.GetLookupTableLocation("2013"));
            Assert.Throws<Exception>(() => SearchHelper.GetIESLocation("2013"));
        }
    }
}
