/*
 * Checks SwitchArticlesHelper, which fills article numbers and materials on a switch and on the
 * parts nested in it, using the rows of a DataSet. The instance's manufacturer and series,
 * together with the family, type, material description and colour of each part, select a row in
 * the "Gegevens" table. The material and colour also select a model material name in the
 * "MateriaalKleur" table. Project prepares a document with a shared parameter file and a
 * configuration Main folder, and registers the session before the helper runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>Switch article numbers and materials written from the fixture data to a switch and its nested parts.</summary>
    [Collection("RevitLayerGlobal")]
    public class SwitchArticlesTests
    {
        /// <summary>
        /// Builds an electrical fixture instance whose type is "Enkel" in the given family, with
        /// text parameters for the material description ("Kunststof") and the colour. These are the
        /// values matched against the article table's Materiaal and Kleur columns.
        /// </summary>
        private static FamilyInstance Part(Document doc, string family, string colour)
        {
            Category fixtures = Category.GetCategory(doc, BuiltInCategory.OST_ElectricalFixtures);
            FamilySymbol symbol = doc.AddElement(new FamilySymbol { Name = "Enkel", Family = doc.AddElement(new Family { Name = family, Category = fixtures }) });
            FamilyInstance part = doc.AddElement(new FamilyInstance { Name = family, Symbol = symbol, Category = fixtures });
            foreach (var text in new[] { ("materiaal_omschrijving", "Kunststof"), ("kleur", colour) })
            {
                // Each parameter is added and then set, which needs an open transaction, so
                // callers create parts inside one.
                part.AddParameter(new Parameter(new InternalDefinition(text.Item1, SpecTypeId.String.Text))).Set(text.Item2);
            }
            return part;
        }

        private static DataSet FixtureData()
        {
            // The helper reads this table by its exact name; a DataSet without it is rejected, as
            // the last test shows.
            DataTable articles = new DataTable("Gegevens");
            foreach (string column in new[] { "Fabrikant", "Serie", "FamilyName", "Type", "Materiaal", "Kleur", "Artikelnummer" })
            {
                articles.Columns.Add(column, typeof(string));
            }
            // Two rows that differ only in series; the switch's "Original" series selects the
            // first one, with number 101-31100.
            articles.Rows.Add("Niko", "Original", "Schakelaar", "Enkel", "Kunststof", "Wit", "101-31100");
            articles.Rows.Add("Niko", "Intense", "Schakelaar", "Enkel", "Kunststof", "Wit", "102-31100");
            // No series: the row holds for every series.
            articles.Rows.Add("Niko", null, "Afdekraam", "Enkel", "Kunststof", "Antraciet", "122-76100");
            // Maps material description and colour to the name of a material in the model; here
            // Kunststof with Wit gives "Wit glans".
            DataTable materials = new DataTable("MateriaalKleur");
            foreach (string column in new[] { "MateriaalOms", "KleurOms", "RevitMateriaal" })
            {
                materials.Columns.Add(column, typeof(string));
            }
            materials.Rows.Add("Kunststof", "Wit", "Wit glans");
            DataSet data = new DataSet();
            data.Tables.Add(articles);
            data.Tables.Add(materials);
            return data;
        }

        /// <summary>A project with a plan view, its own shared parameter file and the configuration's Main folder, where the add-in keeps its shared parameter file.</summary>
        private static Document Project()
        {
            Document doc = new Document("Building");
            doc.ActiveView = doc.AddElement(new View { Name = "Level 1" });
            // A new shared parameter file for each test, so parameters the helper adds do not
            // carry over between tests.
            doc.Application.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "r10_" + Guid.NewGuid().ToString("N") + ".txt");
            RalneFen.General.Global.ConfigPath = Path.Combine(Path.GetTempPath(), "r10_" + Guid.NewGuid().ToString("N"));
            // The Main folder must exist under the configuration path, because the helper keeps
            // its shared parameter file there.
            Directory.CreateDirectory(Path.Combine(RalneFen.General.Global.ConfigPath, "Main"));
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            return doc;
        }

        [Fact]
        public void WritesArticleNumbersToTheSwitchAndItsNestedParts()
        {
            Document doc = Project();
            Material white = doc.AddElement(new Material { Name = "Wit glans" });
            FamilyInstance switchPart, cover;
            using (Transaction t = new Transaction(doc, "data"))
            {
                t.Start();
                switchPart = Part(doc, "Schakelaar", "Wit");
                cover = Part(doc, "Afdekraam", "Antraciet");
                // The cover is nested in the switch, so the helper reaches it through the switch's
                // sub-components.
                switchPart.AddSubComponent(cover);
                switchPart.AddParameter(new Parameter(new InternalDefinition("fabrikant", SpecTypeId.String.Text))).Set("Niko");
                switchPart.AddParameter(new Parameter(new InternalDefinition("serie", SpecTypeId.String.Text))).Set("Original");
                // An empty material parameter; the helper fills it with the element id of the
                // material named in the material table.
                switchPart.AddParameter(new Parameter(new InternalDefinition("materiaal", new ForgeTypeId("revit.spec.reference:Material"))));
                t.Commit();
            }
            SwitchArticlesHelper helper = new SwitchArticlesHelper { ArticleDataSet = FixtureData() };

            // Returns true when every part was handled, and the number is written to an
            // "artikelnummer" parameter that the parts did not have before.
            Assert.True(helper.SetSwitchArticleNumbers(new List<FamilyInstance> { switchPart }));

            Assert.Equal("101-31100", switchPart.LookupParameter("artikelnummer").AsString());
            // The cover's row has no series and its colour is Antraciet, so it gets 122-76100.
            Assert.Equal("122-76100", cover.LookupParameter("artikelnummer").AsString());
            // Kunststof with Wit maps to "Wit glans", so the parameter holds that material's id.
            Assert.Equal(white.Id, switchPart.LookupParameter("materiaal").AsElementId());
        }

        [Fact]
        public void MaterialParameterNamedInCapitalsIsFilled()
        {
            Document doc = Project();
            Material white = doc.AddElement(new Material { Name = "Wit glans" });
            FamilyInstance switchPart;
            using (Transaction t = new Transaction(doc, "data"))
            {
                t.Start();
                switchPart = Part(doc, "Schakelaar", "Wit");
                switchPart.AddParameter(new Parameter(new InternalDefinition("fabrikant", SpecTypeId.String.Text))).Set("Niko");
                switchPart.AddParameter(new Parameter(new InternalDefinition("serie", SpecTypeId.String.Text))).Set("Original");
                // The material parameter is named with a capital M, and the helper still finds and
                // fills it.
                switchPart.AddParameter(new Parameter(new InternalDefinition("Materiaal", new ForgeTypeId("revit.spec.reference:Material"))));
                t.Commit();
            }
            SwitchArticlesHelper helper = new SwitchArticlesHelper { ArticleDataSet = FixtureData() };

            Assert.True(helper.SetSwitchArticleNumbers(new List<FamilyInstance> { switchPart }));

            Assert.Equal(white.Id, switchPart.LookupParameter("Materiaal").AsElementId());
            Assert.Equal("101-31100", switchPart.LookupParameter("artikelnummer").AsString());
        }

        [Fact]
        public void ReportsADataSetWithoutTheArticleTable()
        {
            Document doc = new Document("Building");
            RevitLayerGlobal.SetRevitObject(new RevitObject(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }));
            // An empty DataSet lacks the "Gegevens" table.
            SwitchArticlesHelper helper = new SwitchArticlesHelper { ArticleDataSet = new DataSet() };
            FamilyInstance switchPart;
            using (Transaction t = new Transaction(doc, "data"))
            {
                t.Start();
                switchPart = Part(doc, "Schakelaar", "Wit");
                t.Commit();
            }

            // The helper returns false and leaves the reason in ErrorMessage.
            Assert.False(helper.SetSwitchArticleNumbers(new List<FamilyInstance> { switchPart }));
            Assert.Contains("Dataset does not contain table Gegevens", helper.ErrorMessage);
        }
    }
}
