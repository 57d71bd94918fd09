/*
 * Each call builds a fresh kernel over the document's bindings and resolves T.
 */
using Autodesk.Revit.DB;

using Ninject;

namespace Galritra.Revit.DependencyResolver
{
    public static class KernelHelper
    {
        public static T GetClass<T>(Document document, string language)
            => new StandardKernel(new BindingsLoader {document = document}).Get<T>();
    }
}
