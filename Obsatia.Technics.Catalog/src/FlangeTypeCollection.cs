/*
 * Holds flange types keyed by Code in insertion order, with a method that copies them.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    public class FlangeTypeCollection : KeyedCollection<string, FlangeType>
    {
        public FlangeTypeCollection() { }
        public FlangeTypeCollection(FlangeType[] array)
        {
            // A null array gives an empty collection, and a repeated code makes Add throw.
            if (array == null) return;
            foreach (FlangeType flangeType in array)
            {
                Add(flangeType);
            }
        }

        protected override string GetKeyForItem(FlangeType item)
        {
            return item.Code;
        }

        /// <summary>
        /// Builds a new collection from each flange type's CloneValues result, keeping the current
        /// order.
        /// </summary>
        public FlangeTypeCollection CloneValues()
        {
            FlangeTypeCollection clone = new FlangeTypeCollection();
            foreach (FlangeType flangeType in this)
            {
                clone.Add(flangeType.CloneValues());
            }
            return clone;
        }
    }
}
