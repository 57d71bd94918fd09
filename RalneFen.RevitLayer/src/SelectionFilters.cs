using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Lets the user pick only elements of the given built-in categories (as MepBuiltInCategoriesSelectionFilter).
    /// </summary>
    public class CategorySelectionFilter : ISelectionFilter
    {
        private readonly List<int> _builtInCategories;

        public CategorySelectionFilter(BuiltInCategory[] builtInCategories)
        {
            _builtInCategories = builtInCategories.Cast<int>().ToList();
        }

        public virtual bool AllowElement(Element e)
        {
            return e.Category != null && _builtInCategories.Contains(e.Category.Id.IntegerValue);
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }

    /// <summary>
    /// Lets the user pick only family instances of the given categories whose family has one of the given names.
    /// </summary>
    public class BuiltInCategoriesFamilyNamesSelectionFilter : CategorySelectionFilter
    {
        private readonly string[] _familyNames;

        public BuiltInCategoriesFamilyNamesSelectionFilter(BuiltInCategory[] builtInCategories, string[] familyNames) : base(builtInCategories)
        {
            _familyNames = familyNames;
        }

        public override bool AllowElement(Element e)
        {
            FamilyInstance familyInstance = e as FamilyInstance;
            return base.AllowElement(e) && familyInstance?.Symbol?.Family != null && _familyNames.Contains(familyInstance.Symbol.Family.Name);
        }
    }
}
