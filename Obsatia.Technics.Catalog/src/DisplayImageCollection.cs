/*
 * Holds display images in insertion order and indexed by their Code, so an image can be looked up
 * by its code string.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    public class DisplayImageCollection : KeyedCollection<string, DisplayImage>
    {
        public DisplayImageCollection() { }
        public DisplayImageCollection(DisplayImage[] array)
        {
            // A null array gives an empty collection, and a repeated code makes Add throw
            // ArgumentException.
            if (array == null) return;
            foreach (DisplayImage dImage in array)
            {
                Add(dImage);
            }
        }

        protected override string GetKeyForItem(DisplayImage item)
        {
            return item.Code;
        }

    }
}
