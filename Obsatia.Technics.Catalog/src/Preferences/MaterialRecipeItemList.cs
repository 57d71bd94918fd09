using System;
using System.Collections.Generic;

namespace Obsatia.Technics.Catalog.Preferences
{
    /// <summary>
    /// Represents a set of MaterialRecipeItems ordered by upper range of diameter
    /// </summary>
    public class MaterialRecipeItemList : SortedList<double, MaterialRecipeItem>
    {
        /// <summary>
        /// Adds a new MaterialRecipeItem object to this list.
        /// </summary>
        /// <param name="item">The object to add to this list.</param>
        public void Add(MaterialRecipeItem item)
        {
            // The key is DiameterUntil, so two items with the same upper limit cannot both be
            // added; SortedList throws on the duplicate key.
            base.Add(item.DiameterUntil, item);
        } // Add

        /// <summary>
        /// Returns the MaterialRecipeItem object that matches the specified
        /// diameter if it exists, otherwise this method returns null.
        /// </summary>
        /// <param name="diameter">The diameter of which to return the MaterialRecipeItem.</param>
        /// <returns>A MaterialRecipeItem object that contains the diameter,
        /// null if no such object exists.</returns>
        public MaterialRecipeItem Find(double diameter)
        {
            // Values are walked in ascending DiameterUntil order, so the first range that matches
            // is the smallest one.
            foreach (MaterialRecipeItem item in Values)
            {
                // Zero returns the first item, the one with the lowest upper limit, and null only
                // when the list is empty.
                if (diameter == 0)
                {
                    // Zero diameter results in the limit range item.
                    return item;
                }
                // Lower bound is exclusive and upper bound inclusive, e.g. a range 50–100 contains
                // 100 but not 50.
                if (diameter > item.DiameterFrom && diameter <= item.DiameterUntil)
                {
                    return item;
                }
            }

            return null;
        } // Find

        /// <summary>
        /// Determines whether the list contains a MaterialRecipeItem that contains the given diameter.
        /// </summary>
        /// <param name="diameter">The diameter value to check whether it is included in the list.</param>
        /// <returns>A Boolean that is true if the MaterialRecipeItem exists, otherwise it is false.</returns>
        public bool Has(double diameter)
        {
            return this.Find(diameter) != null;
        } // Has

        /// <summary>
        /// Returns all MaterialRecipeItem objects in this list in a MaterialRecipeItem array.
        /// </summary>
        /// <returns>An array that contains all MaterialRecipeItem objects in this list.</returns>
        public MaterialRecipeItem[] GetAll()
        {
            MaterialRecipeItem[] items = new MaterialRecipeItem[this.Count];
            int index = 0;

            foreach (MaterialRecipeItem item in Values)
            {
                items[index] = item;
                index++;
            }

            return items;
        } // GetAll

        /// <summary>
        /// Makes a clone of the current MaterialRecipeItemList object.
        /// </summary>
        /// <returns>An new MaterialRecipeItemList object, with the same
        /// items as the current object.</returns>
        public MaterialRecipeItemList CloneValues()
        {
            MaterialRecipeItemList list = new MaterialRecipeItemList();
            int index = 0;

            foreach (MaterialRecipeItem recipeItem in Values)
            {
                // Keyed again by DiameterUntil, so the clone has the same order as this list.
                list.Add(recipeItem.DiameterUntil, recipeItem.CloneValues());
                index++;
            }

            return list;
        } // CloneValues
    } // MaterialRecipeItemList
}
