using System.Collections.Generic;
using Autodesk.Revit.DB;
using Galritra.Revit;
using Galritra.Revit.DependencyResolver;
using Galritra.Revit2019;
using Ninject;
using Xunit;

namespace RalneFen.Tests.G023
{
    public class BindingsTests
    {
        private static Element Zoned(Document document, string zone)
        {
            var element = document.AddElement(new Element { Name = zone });
            element.AddParameter(new Parameter(new InternalDefinition("Zone", SpecTypeId.String.Text))).Set(zone);
            return element;
        }

        [Fact]
        public void The2019RepositorySetsTheFilterRulesOfAViewFilter()
        {
            var document = new Document();
            Element a, b;
            ParameterFilterElement filterElement;
            using (var transaction = new Transaction(document, "filter"))
            {
                transaction.Start();
                a = Zoned(document, "A");
                b = Zoned(document, "B");
                filterElement = ParameterFilterElement.Create(document, "Zone = A", new List<ElementId> { new ElementId(BuiltInCategory.OST_PipeCurves) });
                transaction.Commit();
            }
            var zone = a.LookupParameter("Zone").Id;

            var repository = KernelHelper.GetClass<IViewRepository>(document, "en-US");
            repository.SetParameterFilterRules(filterElement, new List<FilterRule> { new FilterStringRule(new ParameterValueProvider(zone), new FilterStringEquals(), "A") });

            Assert.IsType<ViewRepository2019>(repository);
            Assert.True(filterElement.GetElementFilter().PassesFilter(a));
            Assert.False(filterElement.GetElementFilter().PassesFilter(b));
        }

        [Fact]
        public void TheVersionGateBindsIViewRepositoryFrom2019Only()
        {
            var document = new Document();
            Assert.IsType<ViewRepository2019>(KernelHelper.GetClass<IViewRepository2019>(document, "en-US"));

            document.Application.VersionNumber = "2018";
            Assert.IsType<ViewRepository2019>(KernelHelper.GetClass<IViewRepository2019>(document, "en-US"));
            Assert.Throws<ActivationException>(() => KernelHelper.GetClass<IViewRepository>(document, "en-US"));
        }

        [Fact]
        public void AMissingFilterElementIsIgnored()
        {
            new ViewRepository2019().SetParameterFilterRules(null, null);
        }
    }
}
