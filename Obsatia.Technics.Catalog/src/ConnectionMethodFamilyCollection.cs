using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// A collection of ConnectionMethodFamily, keyed by port.
    /// </summary>
    public class ConnectionMethodFamilyCollection : KeyedCollection<int, ConnectionMethodFamily> 
    {
        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        protected override int GetKeyForItem(ConnectionMethodFamily item)
        {
            // The key is Port, so only one family is allowed per port, and changing Port after the
            // family is added leaves the key out of date.
            return item.Port;
        }
        /// <summary>
        /// Clones the values.
        /// </summary>
        public ConnectionMethodFamilyCollection CloneValues()
        {
            ConnectionMethodFamilyCollection col = new ConnectionMethodFamilyCollection();

            foreach (ConnectionMethodFamily c in this)
            {
                // Each family is shallow-cloned, so the new collection holds separate family
                // objects that share their parameter link collections.
                col.Add(c.CloneValues());
            }
            return col;
        }
    }
}
