/*
 * Holds EtFabrikant items looked up by GlnCode; adding a second item with a GLN code already
 * present makes Add throw, and a null array gives an empty collection.
 */
using System.Collections.ObjectModel;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Etim
{
    public class EtFabrikantCollection : KeyedCollection<string, EtFabrikant>
    {
        public EtFabrikantCollection()
            : base()
        {
        }

        public EtFabrikantCollection(EtFabrikant[] array)
            : base()
        {
            if (array == null)
                return;
            
            foreach (EtFabrikant f in array)
            {
                this.Add(f);
            }
        }

        protected override string GetKeyForItem(EtFabrikant item)
        {
            return item.GlnCode;
        }
    }
}
