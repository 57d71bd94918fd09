/*
 * Rebuilds a Revit filter element's element filter from a list of parameter rules, ignoring a null
 * element.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Galritra.Revit2019
{
    public class ViewRepository2019 : IViewRepository2019, Galritra.Revit.IViewRepository
    {
        #region IViewRepository

        public void SetParameterFilterRules(ParameterFilterElement filterElement, IList<FilterRule> filterRules)
        {
            if (filterElement == null)
            {
                return;
            }
            // One ElementParameterFilter combines the rules, so elements must pass every rule.
            filterElement.SetElementFilter(new ElementParameterFilter(filterRules));
        }

        #endregion IViewRepository
    }
}
