/*
 * Checks which view repositories the dependency resolver binds per Revit version, and that
 * ViewRepository2019 accepts a missing filter element.
 */
using Autodesk.Revit.DB;
using Galritra.Revit;
using Galritra.Revit.DependencyResolver;
using Galritra.Revit2019;
using Ninject;
using Xunit;

namespace RalneFen.Tests.GalritraRevitDependencyResolver
{
    public class BindingsTests
    {
        [Fact]
        public void TheVersionGateBindsIViewRepositoryFrom2019Only()
        {
            var document = new Document();
            Assert.IsType<ViewRepository2019>(KernelHelper.GetClass<IViewRepository2019>(document, "en-US"));

            // At version 2018, IViewRepository2019 still resolves but IViewRepository throws
            // ActivationException, so no binding for it is active at that version.
            document.Application.VersionNumber = "2018";
            Assert.IsType<ViewRepository2019>(KernelHelper.GetClass<IViewRepository2019>(document, "en-US"));
            Assert.Throws<ActivationException>(() => KernelHelper.GetClass<IViewRepository>(document, "en-US"));
        }

        [Fact]
        public void AMissingFilterElementIsIgnored()
        {
            // Both arguments are null; the test passes when the call throws nothing.
            new ViewRepository2019().SetParameterFilterRules(null, null);
        }
    }
}
