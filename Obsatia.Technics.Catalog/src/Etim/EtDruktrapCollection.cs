/*
 * Holds EtDruktrap items looked up by their Druktrap value; as with any KeyedCollection, adding a
 * second item with a Druktrap already present makes Add throw.
 */
using System.Collections.ObjectModel;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Etim
{
    public class EtDruktrapCollection : KeyedCollection<string, EtDruktrap>
    {
        public EtDruktrapCollection()
            : base()
        {
        }

        public EtDruktrapCollection(EtDruktrap[] array)
            : base()
        {
            // A null array gives an empty collection.
            if (array == null)
                return;
            
            foreach (EtDruktrap d in array)
            {
                this.Add(d);
            }
        }

        protected override string GetKeyForItem(EtDruktrap item)
        {
            return item.Druktrap;
        }
    }
}
