/*
 * Keeps RvtCategory items keyed by their Code, so a category can be looked up by code. The array
 * constructor adds each element in order, and a null array gives an empty collection.
 */
namespace Obsatia.Technics.Catalog
{
    using System.Collections.ObjectModel;

    public class RvtCategoryCollection : KeyedCollection<string, RvtCategory>
    {
        public RvtCategoryCollection() : base() { }

        public RvtCategoryCollection(RvtCategory[] array)
            : base()
        {
            if (array == null)
                return;
            foreach (RvtCategory tmpCat in array)
            {
                Add(tmpCat);
            }

        }

        protected override string GetKeyForItem(RvtCategory item)
        {
            return item.Code;
        }

    }

}
