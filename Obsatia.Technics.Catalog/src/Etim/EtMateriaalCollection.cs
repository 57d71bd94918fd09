/*
 * Indexes EtMateriaal items by their Materiaal text; a null array gives an empty collection.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Etim {
    public class EtMateriaalCollection : KeyedCollection<string, EtMateriaal> {

        public EtMateriaalCollection() {}

        public EtMateriaalCollection(EtMateriaal[] array) {
            if(array==null) {
                return;
            }


            foreach(EtMateriaal etMateriaal in array) {
                this.Add(etMateriaal);
            }
        }

        /// <summary>
        /// Two items with equal Materiaal text cannot coexist, because Add throws on a duplicate
        /// key.
        /// </summary>
        protected override string GetKeyForItem(EtMateriaal item) {
            return item.Materiaal;
        }
    }
}
