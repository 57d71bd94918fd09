/*
 * Tests the document queries of CollectionRepository and the status queries of SheetRepository and
 * ViewRepository, each run against a model built in one transaction.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Galritra.Revit;
using Xunit;

namespace RalneFen.Tests.GalritraRevit
{
    public class QueryStatusTests
    {
        [Fact]
        public void DocumentQueriesListLevelsTitleBlocksAndGroupMembers()
        {
            var document = new Document();
            Group group;
            Element a, b;
            using (var transaction = new Transaction(document, "model"))
            {
                transaction.Start();
                // Two levels share elevation 10, and the expected result keeps one level per
                // elevation, ordered by elevation. Level 2, added before Level 2b, is the one
                // kept.
                document.AddElement(new Level { Name = "Level 2", Elevation = 10 });
                document.AddElement(new Level { Name = "Level 1", Elevation = 0 });
                document.AddElement(new Level { Name = "Level 2b", Elevation = 10 });
                var family = document.AddElement(new Family { Name = "A3 Sheet", Category = Category.GetCategory(document, BuiltInCategory.OST_TitleBlocks) });
                document.AddElement(new FamilySymbol { Name = "A3 Landscape", Family = family });
                a = document.AddElement(new Element());
                b = document.AddElement(new Element());
                group = document.AddElement(new Group());
                group.AddMember(a);
                group.AddMember(b);
                transaction.Commit();
            }
            var repository = new CollectionRepository(document);

            var levels = repository.GetDocumentLevels();
            Assert.Equal(new[] { "Level 1", "Level 2" }, levels.Values.Cast<Level>().Select(l => l.Name));
            // A title block is described as "family name - symbol name".
            Assert.Equal("A3 Sheet - A3 Landscape", repository.GetTitleblocks().Values.Single().Description);
            // Group members come back as their ids joined by ';'. An element that is not a group
            // gives an empty string.
            Assert.Equal(a.Id + ";" + b.Id, repository.GetGroupElements(group.Id.IntegerValue));
            Assert.Equal("", repository.GetGroupElements(a.Id.IntegerValue));
        }

        [Fact]
        public void UpdateDetectionFindsSheetsAndViewsByStatusAndUserFlag()
        {
            var document = new Document();
            var status = new InternalDefinition("DALRIVIK_Document status", SpecTypeId.String.Text);
            var byUser = new InternalDefinition("DALRIVIK_Documentation updated by user", SpecTypeId.Int.Integer);
            // This local function adds a view and gives it the status and user-flag parameters
            // with the given values.
            View Documented<T>(T view, string state, int user) where T : View
            {
                document.AddElement(view);
                view.AddParameter(new Parameter(status)).Set(state);
                view.AddParameter(new Parameter(byUser)).Set(user);
                return view;
            }
            View obsoleteSheet, editedSheet, obsoleteView;
            using (var transaction = new Transaction(document, "documented"))
            {
                transaction.Start();
                Documented(new ViewSheet(), "Up to date", 0);
                obsoleteSheet = Documented(new ViewSheet(), "Obsolete", 0);
                editedSheet = Documented(new ViewSheet(), "Obsolete", 1);
                obsoleteView = Documented(new View3D(), "Obsolete", 0);
                transaction.Commit();
            }

            var sheets = new SheetRepository(document);
            // The status match ignores case, and the up-to-date sheet is excluded. Passing true
            // keeps only views flagged 1 by the user, an empty status matches nothing, and the
            // view query also returns sheets besides the 3D view.
            Assert.Equal(new[] { obsoleteSheet, editedSheet }, sheets.GetSheetsWithStatus("obsolete", false));
            Assert.Equal(new[] { editedSheet }, sheets.GetSheetsWithStatus("Obsolete", true));
            Assert.Empty(sheets.GetSheetsWithStatus("", false));
            Assert.Equal(new[] { obsoleteSheet, editedSheet, obsoleteView }, new ViewRepository(document).GetViewsWithStatus("Obsolete", false));
        }
    }
}
