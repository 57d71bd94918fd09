/*
 * Holds family types keyed by FamilyTypeName with case-sensitive string keys. Adding a second type
 * with the same name throws ArgumentException, and a null array passed to the constructor yields
 * an empty collection.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
    public class RvtFamilyTypeCollection : KeyedCollection<string, RvtFamilyType>
    {
        public RvtFamilyTypeCollection() : base() { }
        public RvtFamilyTypeCollection(RvtFamilyType[] array) : base()
        {
            if (array == null) { return; }
            foreach (RvtFamilyType ad in array)
            {
                Add(ad);
            }
        }

        protected override string GetKeyForItem(RvtFamilyType item)
        {
            return item.FamilyTypeName;
        }
    }
}
