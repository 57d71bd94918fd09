/*
 * Runs the versioned API layer, reached through baseLess, after the constructor has set RvtVersion
 * from the version that the host Application reports. The tests cover unit conversion in both
 * directions, parameter lookup and unit-aware conversion, binding a shared parameter to a category
 * set, string filter rules, material colours and writing entity data. Each test builds its own
 * Document and makes its changes inside a started Transaction.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using Xunit;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace RalneFen.Tests.RalneFenRevit20xx
{
    /// <summary>The version dispatcher, with the version the host reports, into the versioned layers.</summary>
    public class VersionDispatchTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets its own Application
        /// and sets the version again.
        /// </summary>
        private readonly Application m_app = new Application();

        public VersionDispatchTests()
        {
            // This runs before each test body, so every baseLess call sees the version the host
            // reports.
            RvtVersion.SetRevitVersion(m_app.VersionNumber);
        }

        [Fact]
        public void ConvertsUnitsBothWays()
        {
            // The internal length unit is the foot, so 304.8 mm converts to 1.0 and back. The last
            // argument compares to nine decimal places.
            Assert.Equal(1.0, baseLess.ConvertToApi(304.8, RevitDisplayUnitType.DUT_MILLIMETERS), 9);
            Assert.Equal(304.8, baseLess.ConvertFromApi(RevitDisplayUnitType.DUT_MILLIMETERS, 1.0), 9);
            // Celsius is checked only on a round trip, 20 in and 20 out, so the result does not
            // depend on the internal temperature unit.
            Assert.Equal(20.0, baseLess.ConvertFromApi(RevitDisplayUnitType.DUT_CELSIUS, baseLess.ConvertToApi(20.0, RevitDisplayUnitType.DUT_CELSIUS)), 9);
            // DUT_UNDEFINED has no unit, so the value passes unchanged.
            Assert.Equal(7.5, baseLess.ConvertToApi(7.5, RevitDisplayUnitType.DUT_UNDEFINED));
        }

        [Fact]
        public void ConvertsByTheParameterUnitAndLeavesTextAlone()
        {
            Document doc = new Document();
            // The pipe gets a diameter parameter with a pipe-size spec and a text Comments
            // parameter.
            Element pipe = doc.AddElement(new Element { Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeCurves) });
            Parameter diameter = pipe.AddParameter(new Parameter(new InternalDefinition("Diameter", SpecTypeId.PipeSize, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM)));
            Parameter comment = pipe.AddParameter(new Parameter(new InternalDefinition("Comments", SpecTypeId.String.Text)));

            // A lookup by the layer's own enum must return the very Parameter object that carries
            // the built-in diameter.
            Assert.Same(diameter, baseLess.GetParameter(pipe, RevitBuiltInParameter.RBS_PIPE_DIAMETER_PARAM));
            // A round trip through the parameter's display unit: 110 converts to the internal
            // value and back to 110.
            Assert.Equal(110.0, baseLess.ConvertFromApi(diameter, baseLess.ConvertToApi(110.0, baseLess.GetDisplayUnitTypeObject(diameter))), 9);
            // The text parameter has no unit, so 3.0 passes through unchanged.
            Assert.Equal(3.0, baseLess.ConvertToApi(3.0, comment));
        }

        [Fact]
        public void BindsASharedParameterToACategory()
        {
            Document doc = new Document(application: m_app);
            Category fittings = Category.GetCategory(doc, BuiltInCategory.OST_PipeFitting);
            Element fitting = doc.AddElement(new Element { Category = fittings });
            Element pipe = doc.AddElement(new Element { Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeCurves) });
            // A new file name for each test keeps definitions from earlier runs out of the shared
            // parameter file.
            m_app.SharedParametersFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".txt");
            DefinitionGroup group = m_app.OpenSharedParameterFile().Groups.Create("RalneFen");
            Definition article = group.Definitions.Create(baseLess.CreateExternalDefinitionCreationOptions("Article", RevitParameterType.Text));
            CategorySet categories = new CategorySet();
            categories.Insert(fittings);

            using (Transaction t = new Transaction(doc, "bind"))
            {
                t.Start();
                // The first insert of the definition succeeds. The second insert of the same
                // definition returns false.
                Assert.True(baseLess.InsertParameterBinding(doc.ParameterBindings, article, new InstanceBinding(categories), RevitBuiltInParameterGroup.PG_DATA));
                Assert.False(baseLess.InsertParameterBinding(doc.ParameterBindings, article, new InstanceBinding(categories), RevitBuiltInParameterGroup.PG_DATA));
                // Only the fitting's category is in the set, so the fitting gets an Article
                // parameter and the pipe, checked after the commit, does not.
                Assert.True(fitting.LookupParameter("Article").Set("A-100"));
                t.Commit();
            }

            Assert.Null(pipe.LookupParameter("Article"));
            // The definition keeps the text type it was created with and the PG_DATA group it was
            // bound under.
            Assert.Equal(RevitParameterType.Text, baseLess.GetParameterType(article));
            Assert.Equal(RevitBuiltInParameterGroup.PG_DATA, baseLess.GetParameterGroup(article));
        }

        [Fact]
        public void FilterRuleSelectsByParameterText()
        {
            Document doc = new Document();
            // Two of the three makers differ only by case, so the filter result shows whether case
            // is compared.
            foreach (string maker in new[] { "Acme", "Other", "ACME" })
            {
                Element e = doc.AddElement(new Element { Name = maker });
                e.AddParameter(new Parameter(new InternalDefinition("Manufacturer", SpecTypeId.String.Text, BuiltInParameter.ALL_MODEL_MANUFACTURER)));
                using (Transaction t = new Transaction(doc, "set"))
                {
                    t.Start();
                    e.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER).Set(maker);
                    t.Commit();
                }
            }

            // The last argument asks for a case-sensitive match on lower-case acme, which on its
            // own would match none of Acme, Other and ACME.
            FilterStringRule rule = baseLess.GetFilterStringRule(new ParameterValueProvider(new ElementId(BuiltInParameter.ALL_MODEL_MANUFACTURER)), new FilterStringEquals(), "acme", true);
            var names = new FilteredElementCollector(doc).WherePasses(new ElementParameterFilter(rule)).Select(e => e.Name).ToList();

            // From 2022 on the case flag is not passed on, so the comparison ignores case.
            Assert.Equal(new[] { "Acme", "ACME" }, names);
        }

        [Fact]
        public void SetsMaterialColoursPerPattern()
        {
            Document doc = new Document();
            Material material;
            using (Transaction t = new Transaction(doc, "material"))
            {
                t.Start();
                // The material is created from RGB 200, 10, 20. That stays its Color, because
                // afterwards only the surface background colour is set.
                material = baseLess.CreateMaterial(doc, MaterialDefinition.CreateFromRGB(200, 10, 20));
                baseLess.SetMaterialSurfaceBackgroundColor(material, new Color(1, 2, 3));
                t.Commit();
            }

            Assert.Equal(new Color(1, 2, 3), baseLess.GetMaterialSurfaceBackgroundColor(material));
            // Setting the background must leave the foreground colour different from it.
            Assert.NotEqual(new Color(1, 2, 3), baseLess.GetMaterialSurfaceForegroundColor(material));
            Assert.Equal(new Color(200, 10, 20), material.Color);
            // A null material gives an invalid Color rather than an exception.
            Assert.False(baseLess.GetMaterialCutForegroundColor(null).IsValid);
        }

        [Fact]
        public void EntityDataFallsBackWithoutUnitWhereTheFieldHasNone()
        {
            SchemaBuilder builder = new SchemaBuilder(Guid.NewGuid());
            builder.SetSchemaName("Plain");
            // The schema's only field is a plain string with no unit.
            builder.AddSimpleField("Note", typeof(string));
            Entity entity = new Entity(builder.Finish());

            // A millimetre unit is passed for a field that has none, and the text is expected to
            // be stored as given.
            baseLess.SetEntityData("Note", "kept", entity, RevitDisplayUnitType.DUT_MILLIMETERS);

            Assert.Equal("kept", entity.Get<string>("Note"));
        }
    }
}
