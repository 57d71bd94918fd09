/*
 * Registers Ninject bindings that pass the assigned Revit document into view repository
 * constructors, with one instance per thread.
 */
using Autodesk.Revit.DB;

using Galritra.Revit2019;

using Ninject.Modules;

namespace Galritra.Revit.DependencyResolver
{
    public class BindingsLoader : NinjectModule
    {
        public Document document;

        public override void Load()
        {
            Bind<IViewRepository2019>().To<ViewRepository2019>().InThreadScope().WithConstructorArgument("document", document);
            // Compares version strings as text, so "2020" passes and "2018" does not.
            if (document.Application.VersionNumber.CompareTo("2019") >= 0)
            {
                Bind<IViewRepository>().To<ViewRepository2019>().InThreadScope().WithConstructorArgument("document", document);
            }
        }
    }
}
