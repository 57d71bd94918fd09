using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Galritra.Revit
{
    /// <summary>
    /// The view repository's version-specific part, implemented by Galritra.Revit.ViewRepository and by
    /// ViewRepository2019. It lives here, below 015, so that 005 (which resolves it through 023) and 015 share it
    /// without a reference cycle.
    /// </summary>
    public interface IViewRepository
    {
        void SetParameterFilterRules(ParameterFilterElement filterElement, IList<FilterRule> filterRules);
    }
}
