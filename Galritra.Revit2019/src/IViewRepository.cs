using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Galritra.Revit
{
    /// <summary>
    /// The view repository's version-specific part, implemented by Galritra.Revit.ViewRepository and by
    /// ViewRepository2019. It lives here, in Galritra.Revit2019, so that Galritra.Revit (which resolves it through
    /// Galritra.Revit.DependencyResolver) and Galritra.Revit2019 share it
    /// without a reference cycle.
    /// </summary>
    public interface IViewRepository
    {
        void SetParameterFilterRules(ParameterFilterElement filterElement, IList<FilterRule> filterRules);
    }
}
