using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Galritra.Revit2019
{
    /// <summary>
    /// The Revit 2019 (and later) view repository, bound to ViewRepository2019 by the BindingsLoader of Galritra.Revit.DependencyResolver.
    /// </summary>
    public interface IViewRepository2019
    {
        void SetParameterFilterRules(ParameterFilterElement filterElement, IList<FilterRule> filterRules);
    }
}
