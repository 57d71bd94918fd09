/*
 * Holds a distributor's connectors keyed by Number in insertion order, and steps from one
 * connector to the next, wrapping to the first after the last.
 */
using System;
using System.Collections.ObjectModel;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    public class DistributorConnectorCollection : KeyedCollection<int, DistributorConnector>
    {
        protected override int GetKeyForItem(DistributorConnector item)
        {
            return item.Number;
        }

        /// <summary>
        /// With connectors numbered 1, 2, 3: GetNextKey(2) is 3, GetNextKey(3) wraps to 1, and
        /// GetNextKey(9) is 0 because 9 is not present.
        /// </summary>
        public int GetNextKey(int key)
        {
            if (Contains(key))
            {
                DistributorConnector item = this[key];
                item = GetNextItem(item);
                if (item != null)
                {
                    return GetKeyForItem(item);
                }
            }
            return 0;
        }

        /// <summary>
        /// An item that is not in the collection also maps to the first item. Null is returned only
        /// when the collection is empty, and a single item returns itself.
        /// </summary>
        public DistributorConnector GetNextItem(DistributorConnector item)
        {
            int index = Items.IndexOf(item);
            if (index > -1 && index < Count - 1)
            {
                index++;
            }
            else
            {
                index = 0;
            }
            return index < Count ? Items[index] : null;
        }

        /// <summary>
        /// Copies each connector through its CloneValues, which is itself a shallow copy.
        /// </summary>
        public DistributorConnectorCollection Clone()
        {
            DistributorConnectorCollection clone = new DistributorConnectorCollection();
            foreach (DistributorConnector item in this)
            {
                clone.Add(item.CloneValues());
            }
            return clone;
        }

    }
}
