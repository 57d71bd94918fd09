/*
 * Keeps component parts in insertion order, keyed by their database Id for lookup through the
 * KeyedCollection indexer.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
    public class ComponentPartCollection : KeyedCollection<int, ComponentPart>
    {
        public ComponentPartCollection() : base() { }
        public ComponentPartCollection(ComponentPart[] array)
            : base()
        {
            // A null array gives an empty collection; parts that share an Id make Add throw
            // ArgumentException.
            if (array == null) { return; }
            foreach (ComponentPart cp in array)
            {
                Add(cp);
            }
        }

        protected override int GetKeyForItem(ComponentPart item)
        {
            return item.Id;
        }

        /// <summary>
        /// Returns the first part in insertion order, or null when the collection is empty.
        /// </summary>
        public ComponentPart getFirst()
        {
            ComponentPart cp = null;
            if (this.Count > 0)
            {
                foreach (ComponentPart temp in this)
                {
                    cp = temp;
                    break;
                }
            }
            return cp;
        }
    }
}
