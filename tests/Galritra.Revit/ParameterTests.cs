/*
 * Tests ParameterRepository in two ways. It binds a shared parameter read from an external file to
 * model categories, and it finds and sets parameters by name. The binding tests build a fresh
 * shared file with SharedFileWithZone and delete it at the end.
 */
using System.IO;
using Autodesk.Revit.DB;
using Galritra.Revit;
using RalneFen.Definitions;
using Xunit;

namespace RalneFen.Tests.GalritraRevit
{
    public class ParameterTests
    {
        /// <summary>A new shared parameter file, made the document's, holding the text parameter Zone in group Galritra.</summary>
        private static string SharedFileWithZone(Document document)
        {
            // A random file name keeps tests from sharing a file. The empty file is written first
            // so that OpenSharedParameterFile opens a file that exists.
            var file = Path.Combine(Path.GetTempPath(), "galritra-shared-" + Path.GetRandomFileName() + ".txt");
            File.WriteAllText(file, "");
            document.Application.SharedParametersFilename = file;
            var group = document.Application.OpenSharedParameterFile().Groups.Create("Galritra");
            ParameterRepository.CreateSharedParamDefinition(group.Definitions, "Zone", "the zone", RevitParameterType.Text, true, true);
            return file;
        }

        [Fact]
        public void ASharedParameterFromAnExternalFileIsBoundToTheModelsCategories()
        {
            var document = new Document();
            var file = SharedFileWithZone(document);
            // The document is pointed at another shared file so the test can check that binding
            // from an external file restores this name afterwards.
            document.Application.SharedParametersFilename = "own.txt";

            Element pipe, sheet;
            Definition definition;
            using (var transaction = new Transaction(document, "bind"))
            {
                transaction.Start();
                pipe = document.AddElement(new Element { Category = Category.GetCategory(document, BuiltInCategory.OST_PipeCurves) });
                sheet = document.AddElement(new ViewSheet { Category = Category.GetCategory(document, BuiltInCategory.OST_Sheets) });
                // With AllCategories the model categories get the parameter: the pipe has Zone
                // afterwards while the sheet does not.
                definition = ParameterRepository.AddExternalSharedFamilyParameter(document,
                    new SharedParameterData { ParameterName = "Zone", ParameterGroup = "Galritra", RevitParameterGroup = "PG_DATA", IsInst = true },
                    BindCategory.AllCategories, file);
                transaction.Commit();
            }

            Assert.Equal("Zone", definition.Name);
            Assert.True(document.ParameterBindings.Contains(definition));
            Assert.NotNull(pipe.LookupParameter("Zone"));
            Assert.Null(sheet.LookupParameter("Zone"));
            Assert.Equal("own.txt", document.Application.SharedParametersFilename);
            // No Zone exists under the group "Other" in the file, so the call is expected to
            // return null.
            Assert.Null(ParameterRepository.AddExternalSharedFamilyParameter(document, new SharedParameterData { ParameterName = "Zone", ParameterGroup = "Other" }, BindCategory.AllCategories, file));
            File.Delete(file);
        }

        [Fact]
        public void AProjectInformationParameterIsBoundToProjectInformationNotSheets()
        {
            var document = new Document();
            var file = SharedFileWithZone(document);

            Element sheet;
            using (var transaction = new Transaction(document, "bind"))
            {
                transaction.Start();
                sheet = document.AddElement(new ViewSheet { Category = Category.GetCategory(document, BuiltInCategory.OST_Sheets) });
                // OnlyProjectInformation binds Zone to the project information element and leaves
                // sheets without it.
                ParameterRepository.AddExternalSharedFamilyParameter(document,
                    new SharedParameterData { ParameterName = "Zone", ParameterGroup = "Galritra", RevitParameterGroup = "PG_DATA", IsInst = true },
                    BindCategory.OnlyProjectInformation, file);
                transaction.Commit();
            }

            Assert.NotNull(document.ProjectInformation.LookupParameter("Zone"));
            Assert.Null(sheet.LookupParameter("Zone"));
            File.Delete(file);
        }

        [Fact]
        public void ParametersAreFoundByNameAndSetThroughTheirStorageType()
        {
            var document = new Document();
            using (var transaction = new Transaction(document, "set"))
            {
                transaction.Start();
                var element = document.AddElement(new Element());
                var count = element.AddParameter(new Parameter(new InternalDefinition("Count", SpecTypeId.Int.Integer)));
                var name = element.AddParameter(new Parameter(new InternalDefinition("Tag", SpecTypeId.String.Text)));

                // The lookup ignores case, since "count" finds "Count". The value is converted
                // through the Integer storage type: 2.5 is stored as 2, true as 1, and a
                // non-numeric "x" as 0.
                Assert.Same(count, ParameterRepository.SetParamValue(element, "count", 2.5));
                Assert.Equal(2, ParameterRepository.GetParameterValue(element, "Count"));
                ParameterRepository.SetParamValue(element, "Count", true);
                Assert.Equal(1, count.AsInteger());
                ParameterRepository.SetParamValue(element, "Count", "x");
                Assert.Equal(0, count.AsInteger());

                // A text parameter that was never set reads back as null.
                Assert.Null(ParameterRepository.GetParameterValue(element, "Tag"));
                name.IsReadOnly = true;
                // A read-only parameter is not written, and SetParameterValue reports false.
                Assert.False(ParameterRepository.SetParameterValue(name, "A-1"));
                Assert.Null(ParameterRepository.GetParameter(element, "Missing"));
                transaction.Commit();
            }
        }
    }
}
