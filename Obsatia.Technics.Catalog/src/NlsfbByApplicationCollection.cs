/*
 * Keyed collection of NlSfbByApplication entries, keyed on each entry's Id, so the controller can
 * return rows in read order while callers look them up by Id.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Catalog.Preferences.Serialization;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    public class NlsfbByApplicationCollection : KeyedCollection<int, NlSfbByApplication>
    {
        public NlsfbByApplicationCollection() : base()
        {
        }

        /// <summary>
        /// A null array leaves the collection empty; a repeated Id in the array makes Add throw.
        /// </summary>
        public NlsfbByApplicationCollection(NlSfbByApplication[] array)
        {
            if (array == null) {
                return;
            }

            foreach (NlSfbByApplication item in array) {
                this.Add(item);
            }
        }

        /// <summary>
        /// The key is read when an item is added, so Id must be set first and unique within the
        /// collection.
        /// </summary>
        protected override int GetKeyForItem(NlSfbByApplication item)
        {
            return item.Id;
        }

        /// <summary>
        /// Returns the first item in insertion order, or null when the collection is empty.
        /// </summary>
        public NlSfbByApplication GetFirstItem() {
            NlSfbByApplication nlSfbByApplication = null;
            foreach (NlSfbByApplication item in this) {
                nlSfbByApplication =  item;
                break;
            }
            return nlSfbByApplication;
        }
    }
}
