/*
 * Publishes family types from a Revit document into a user content library folder, then searches,
 * pages, edits and deletes them through UserContentSearcher. Model points the library and temp
 * globals at the test's folder, registers the document and returns a ball valve type, and
 * AddSymbol adds more valve-category types to that document. ContentPublisher is given the symbols
 * and turns them into content items under a standard name and search keys. It then writes them to
 * the library the searcher reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.RevitLayer;
using RalneFen.UserContent;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.Tests.RalneFenUserContent
{
    /// <summary>The user content library in a folder the test makes.</summary>
    [Collection("RevitLayerGlobal")]
    public class LibraryTests
    {
        private static FamilySymbol Model(string library, out UIDocument uiDoc)
        {
            // ContentPublisher is built from the UI document alone, so it finds the library
            // through this global. The temp folder is created here because it must already exist.
            Global.UserContentPath = library;
            Global.tempPath = Path.Combine(library, "temp");
            Directory.CreateDirectory(Global.tempPath);
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            UIApplication uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            RevitLayerGlobal.SetRevitObject(new RevitObject(uiApp));
            uiDoc = uiApp.ActiveUIDocument;
            Family family = doc.AddElement(new Family { Name = "Ball valve", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeAccessory) });
            return doc.AddElement(new FamilySymbol { Name = "DN50", Family = family, Category = family.Category });
        }

        private static FamilySymbol AddSymbol(Document doc, string familyName)
        {
            // Same category and type name as Model's valve, so the families differ only by name,
            // the field the search below sorts on.
            Family family = doc.AddElement(new Family { Name = familyName, Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeAccessory) });
            return doc.AddElement(new FamilySymbol { Name = "DN50", Family = family, Category = family.Category });
        }

        [Fact]
        public void PagesThroughAPrefixSearchInFamilyOrder()
        {
            string library = Path.Combine(Path.GetTempPath(), "r15_" + Guid.NewGuid().ToString("N"));
            FamilySymbol ball = Model(library, out UIDocument uiDoc);
            ContentPublisher publisher = new ContentPublisher(uiDoc);
            // The symbols are given as Gate, Ball, Bend, and the count of 3 shows that all were
            // stored.
            publisher.SetSymbols(new List<FamilySymbol> { AddSymbol(uiDoc.Document, "Gate valve"), ball, AddSymbol(uiDoc.Document, "Bend") });
            Assert.Equal(3, publisher.AddContentToStore(publisher.CreateContentItems("Project A", string.Empty)));

            UserContentSearcher searcher = new UserContentSearcher(Global.UserContentPath) { SortingField = "Family" };
            // Each word is a required prefix: "val" matches both valves, not the bend.
            Dictionary<string, string> all = searcher.SearchItems("val", "", "", "", RalneFenContentType.None, 2, 1, out IList<ContentItem> page);

            // Sorted by family, the matches run Ball valve, Gate valve. With a page size of 1,
            // page 2 is Gate valve, page 1 is Ball valve, and page 3 is past the end and empty.
            Assert.Equal(2, all.Count);
            Assert.Equal("Gate valve", Assert.Single(page).Name);
            Assert.Equal("Ball valve", Assert.Single(searcher.GetPagedResult(all, 1, 1)).Name);
            Assert.Empty(searcher.GetPagedResult(all, 3, 1));
        }

        [Fact]
        public void PublishesFindsEditsAndDeletesAnItem()
        {
            string library = Path.Combine(Path.GetTempPath(), "r15_" + Guid.NewGuid().ToString("N"));
            FamilySymbol symbol = Model(library, out UIDocument uiDoc);

            ContentPublisher publisher = new ContentPublisher(uiDoc);
            publisher.SetSymbols(new List<FamilySymbol> { symbol });
            // The second argument becomes a search key, which is why "brass" finds the item below.
            IList<ContentItem> items = publisher.CreateContentItems("Project A", "brass");
            Assert.Equal(1, publisher.AddContentToStore(items));

            // A new session searches the library folder its settings give, before anything is published in it.
            Global.UserContentPath = library;
            UserContentSearcher searcher = new UserContentSearcher(Global.UserContentPath);
            ContentItem found = Assert.Single(searcher.SearchItems("brass", "", "", "", RalneFenContentType.None));
            Assert.Equal("Ball valve", found.Name);
            Assert.Equal("DN50", found.TypeName);
            // query syntax in the typed text is searched as text
            Assert.Single(searcher.SearchItems("(\"brass", "", "", "", RalneFenContentType.None));
            // The standard name given at publishing is listed once.
            Assert.Equal(new[] { "Project A" }, searcher.GetStandardNames());

            found.UserSearchKeys = "bronze";
            // UpdateItem replaces the old search keys, so brass no longer matches while bronze
            // does.
            Assert.True(searcher.UpdateItem(found));
            Assert.Empty(searcher.SearchItems("brass", "", "", "", RalneFenContentType.None));
            Assert.Single(searcher.SearchItems("bronze", "Project A", "", "", RalneFenContentType.None));
            // A standard filter is matched exactly.
            Assert.Empty(searcher.SearchItems("bronze", "Project B", "", "", RalneFenContentType.None));

            // After deletion even the name word "valve" finds nothing, so the whole item is gone,
            // not only its keys.
            Assert.True(searcher.DeleteItems(new List<ContentItem> { found }));
            Assert.Empty(searcher.SearchItems("valve", "", "", "", RalneFenContentType.None));
        }
    }
}
