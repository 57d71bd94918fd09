/*
 * Checks that a view filter built from the "Zone" value of one pipe is created a single time and
 * then reused for a second section view, under two application version strings. The pipes get the
 * parameter through an instance binding. Views and filters are made inside one transaction, and
 * the assertions read the committed filter back from the first view.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Galritra.Revit;
using RalneFen.Definitions;
using Xunit;

namespace RalneFen.Tests.GalritraRevit
{
    public class ViewFilterTests
    {
        /// <summary>
        /// Each version string runs the whole test on a fresh document.
        /// </summary>
        [Theory]
        [InlineData("2022")]
        [InlineData("2018")]
        public void AViewFilterIsMadeOnceFromTheElementsParameterAndAppliedToEachView(string version)
        {
            var document = new Document();
            document.Application.VersionNumber = version;
            var zone = new InternalDefinition("Zone", SpecTypeId.String.Text);
            Element a, b;
            View first, second;
            var repository = new ViewRepository(document);
            var definition = new ViewFilterDefinition { ParameterName = "Zone", FilterCriterium = ViewFilterCriterium.Equal, FilterPosition = FilterPosition.First };
            using (var transaction = new Transaction(document, "filter"))
            {
                transaction.Start();
                var pipes = new CategorySet();
                pipes.Insert(Category.GetCategory(document, BuiltInCategory.OST_PipeCurves));
                // Binding the definition to the pipe category is what lets LookupParameter find
                // "Zone" on both pipes below.
                document.ParameterBindings.Insert(zone, new InstanceBinding(pipes));
                a = document.AddElement(new Element { Category = Category.GetCategory(document, BuiltInCategory.OST_PipeCurves) });
                b = document.AddElement(new Element { Category = Category.GetCategory(document, BuiltInCategory.OST_PipeCurves) });
                a.LookupParameter("Zone").Set("A");
                // The two values differ, so the filter can be shown to pass a and reject b.
                b.LookupParameter("Zone").Set("B");
                first = document.AddElement(new ViewSection());
                second = document.AddElement(new ViewSection());

                // Both calls use element a, so the second call must find the filter made by the
                // first; the id check after the commit relies on this.
                Assert.True(repository.FilterforView(first, a, null, definition));
                Assert.True(repository.FilterforView(second, a, null, definition));
                transaction.Commit();
            }

            var filter = (ParameterFilterElement)document.GetElement(first.GetFilters().Single());
            // The name joins the parameter name, the criterion and a's value.
            Assert.Equal("Zone = A", filter.Name);
            Assert.Equal(filter.Id, second.GetFilters().Single());
            // The filter is applied with visibility off, so elements that pass it are hidden in
            // the view.
            Assert.False(first.GetFilterVisibility(filter.Id));
            Assert.True(filter.GetElementFilter().PassesFilter(a));
            Assert.False(filter.GetElementFilter().PassesFilter(b));
        }
    }
}
