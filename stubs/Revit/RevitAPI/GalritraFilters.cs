// Stand-in for the Revit API (RevitAPI.dll): view filter elements, written from the calls Galritra.Revit,
// Galritra.Revit2019 and RalneFen.RevitLayer make. A filter element holds its categories and its element filter.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FilterElement : Element
    {
    }

    public partial class ParameterFilterElement : FilterElement
    {
        private List<ElementId> m_categories = new List<ElementId>();
        private ElementFilter m_filter;

        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories)
        {
            document.EnsureModifiable();
            var filterElement = new ParameterFilterElement { Name = name, m_categories = categories.ToList() };
            return document.AddElement(filterElement);
        }

        public ICollection<ElementId> GetCategories() => m_categories.ToList();
        public void SetCategories(ICollection<ElementId> categories) => m_categories = categories.ToList();

        /// <summary>The rules form before 2019: all must pass.</summary>
        public bool SetRules(IList<FilterRule> rules)
        {
            m_filter = new ElementParameterFilter(rules);
            return true;
        }

        public IList<FilterRule> GetRules() => (m_filter as ElementParameterFilter)?.Rules.ToList() ?? new List<FilterRule>();

        public bool SetElementFilter(ElementFilter elementFilter)
        {
            m_filter = elementFilter;
            return true;
        }

        public ElementFilter GetElementFilter() => m_filter;
    }

    public partial class ElementParameterFilter
    {
        internal IList<FilterRule> Rules => m_rules;
    }
}
