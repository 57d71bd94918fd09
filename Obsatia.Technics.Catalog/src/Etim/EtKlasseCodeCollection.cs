/*
 * Indexes class-code items by their EcKlasseCode string, so lookups go through the key instead of
 * scanning the list.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Etim {
    public class EtKlasseCodeCollection : KeyedCollection<string, EtKlasseCode> {

        public EtKlasseCodeCollection() {}

        public EtKlasseCodeCollection(EtKlasseCode[] array) {
            // A null array gives an empty collection, and a repeated EcKlasseCode makes Add throw.
            if (array==null) {
                return;
            }

            foreach(EtKlasseCode etKlasseCode in array) {
                this.Add(etKlasseCode);
            }
        }

        protected override string GetKeyForItem(EtKlasseCode item) {
            return item.EcKlasseCode;
        }
    }
}
