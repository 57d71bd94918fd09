using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.ExtensibleStorage;
using RalneFen.Revit20xx;
using Xunit;

namespace RalneFen.Tests.RalneFenExtensibleStorage
{
    /// <summary>Extensible storage of a stand-in document.</summary>
    public class StorageTests
    {
        public StorageTests()
        {
            RvtVersion.SetRevitVersion(new Autodesk.Revit.ApplicationServices.Application().VersionNumber);
        }

        [Fact]
        public void RangesAreWrittenReadSortedAndRenamed()
        {
            Document doc = new Document();
            // The ranges are written unsorted and read back ordered by key, each entry ended by
            // '#', so "B:1-5#A:2-3#BA:4" comes back as "A:2-3#B:1-5#BA:4#".
            StorageHelper.FillStorage(doc, "B:1-5#A:2-3#BA:4");

            Assert.Equal("A:2-3#B:1-5#BA:4#", StorageHelper.GeteData(doc));
            // Renaming onto a key that already exists ("B") returns false and leaves "A" as it
            // was; renaming to a free name ("C") succeeds.
            Assert.False(eStorage.RenameRange(doc, "A", "B"));
            Assert.True(eStorage.RenameRange(doc, "A", "C"));
            // Only the whole key is renamed; "BA" keeps its name.
            Assert.Equal("B:1-5#C:2-3#BA:4#", eStorage.GetData(doc, "Ranges", new Guid(eStorage.RangesGUID)));
        }

        [Fact]
        public void RangesWrittenInsideAnOpenTransactionFailQuietly()
        {
            Document doc = new Document();
            using (Transaction t = new Transaction(doc, "caller"))
            {
                t.Start();
                // Record.Exception returning null shows only that no exception escapes when
                // FillStorage runs inside the caller's started transaction; what gets stored is
                // not checked.
                Assert.Null(Record.Exception(() => StorageHelper.FillStorage(doc, "A:1-2")));
                t.Commit();
            }
        }

        [Fact]
        public void VisibleFlagIsPerElement()
        {
            Document doc = new Document();
            Element shown = doc.AddElement(new Element());
            Element other = doc.AddElement(new Element());

            StorageHelper.FillVisibleData(shown, "0");

            Assert.Equal("0", StorageHelper.GetVisibleData(shown));
            // An element that was never given the flag reads as an empty string, not null.
            Assert.Equal("", StorageHelper.GetVisibleData(other));
        }

        [Fact]
        public void PreSelectionGroupIsReplacedOrAppended()
        {
            Document doc = new Document();
            StorageHelper.FillPSData(doc, new PS_Group { SelectionFamily = "Valve", ParameterNames = new List<string> { "DN" }, ChildElements = new List<string> { "Nut" } });
            StorageHelper.FillPSData(doc, new PS_Group { SelectionFamily = "Pump", ParameterNames = new List<string> { "Q", "H" }, ChildElements = new List<string> { "" } });
            // This group has the same SelectionFamily as the first, so it replaces "Valve" in its
            // place while "Pump" stays after it; each group reads as "family:parameters joined by
            // ';'|children", and an empty child leaves nothing after '|'.
            StorageHelper.FillPSData(doc, new PS_Group { SelectionFamily = "Valve", ParameterNames = new List<string> { "PN" }, ChildElements = new List<string> { "Bolt" } });

            Assert.Equal("Valve:PN|Bolt#Pump:Q;H|", StorageHelper.GetPSGroupDataAsString(doc));
            Assert.Equal(new List<string> { "Q", "H" }, StorageHelper.GetPSGroupData(doc)[1].ParameterNames);
        }

        [Fact]
        public void PreRotationsAreStoredInHostUnitsAndReadInDegrees()
        {
            Document doc = new Document();
            Element element = doc.AddElement(new Element());
            using (Transaction t = new Transaction(doc, "rotate"))
            {
                t.Start();
                Assert.True(eStorageMEP.SetPreRotations(element, new[] { 90.0, 0.0, 45.0 }));
                Assert.True(eStorageMEP.SetStringData(element, eStorageMEP.EtimDataGUID, eStorageMEP.FieldEtimData, "{}"));
                t.Commit();
            }

            double[] rotations = eStorageMEP.GetPreRotations(element);
            Assert.Equal(90.0, rotations[0], 9);
            Assert.Equal(45.0, rotations[2], 9);
            Assert.Equal("{}", eStorageMEP.GetStringData(element, eStorageMEP.EtimDataGUID, eStorageMEP.FieldEtimData));
            // An element with no stored rotations yields null rather than an array of zeros.
            Assert.Null(eStorageMEP.GetPreRotations(doc.AddElement(new Element())));
        }
    }
}
