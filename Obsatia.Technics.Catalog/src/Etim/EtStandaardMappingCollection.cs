/*
 * Holds EtStandaardMapping records keyed by the triple EcCode, PosNr and VolgNr, so direct lookup
 * works on that triple, while GetMappingsForEcCode scans every entry for one EcCode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Etim
{
    public class EtStandaardMappingCollection : global::System.Collections.ObjectModel.KeyedCollection<string, global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping>
    {
        #region constructor
        public EtStandaardMappingCollection()
        {
        }
        public EtStandaardMappingCollection(global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping[] array)
        {
            // A null array leaves the collection empty instead of failing.
            if (array == null)
                return;
            foreach (global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping mapping in array)
            {
                base.Add(mapping);
            }
        }
        #endregion

        /// <summary>
        /// The key joins the three fields with '|', e.g. EcCode "A", PosNr 3, VolgNr 1 gives
        /// "A|3|1"; adding a second item with the same triple makes Add throw ArgumentException.
        /// </summary>
        protected override string GetKeyForItem(global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping item)
        {
            return (item.EcCode + "|" + item.PosNr + "|" + item.VolgNr);
        }

        public global::System.Collections.Generic.List<global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping> GetMappingsForEcCode(string ecCode)
        {
            global::System.Collections.Generic.List<global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping> list = new global::System.Collections.Generic.List<global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping>();
            foreach (global::Obsatia.Technics.Catalog.Etim.EtStandaardMapping mapping in this)
            {
                // Linear scan using Equals, so matches must be exact; results keep insertion
                // order, and an empty list means no match.
                if (mapping.EcCode.Equals(ecCode))
                    list.Add(mapping);
            }
            return list;
        }
    }
}
