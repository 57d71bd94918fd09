/*
 * Keeps NlSfb entries unique by NlSfbCode. Equality on NlSfb itself uses Code instead.
 */
using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    [System.Serializable()]
    public class NlSfbCollection : KeyedCollection<String, NlSfb>
    {
        public NlSfbCollection()
        {
        }

        public NlSfbCollection(NlSfb[] array)
        {
            // A null array leaves the collection empty; a repeated NlSfbCode makes Add throw.
            if (array == null)
                return;
            foreach (NlSfb nlSfb in array)
                Add(nlSfb);
        }

        protected override string GetKeyForItem(NlSfb item)
        {
            return item.NlSfbCode;
        }
    }
}
