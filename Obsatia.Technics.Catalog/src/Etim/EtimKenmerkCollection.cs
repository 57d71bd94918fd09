/*
 * Keeps EtimKenmerk items unique by GetKey, allowing one feature per position and code pair.
 * AddItem, which both the array constructor and AddRange use, silently skips null items and items
 * whose key is already present, so the first one wins. The inherited Add, by contrast, throws on a
 * duplicate key.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Etim
{
    public class EtimKenmerkCollection : KeyedCollection<string, EtimKenmerk>
    {
        #region Constructor

        public EtimKenmerkCollection()
            : base()
        {
        }

        public EtimKenmerkCollection(EtimKenmerk[] kenmerkArray)
            : base()
        {
            if (kenmerkArray == null)
                return;

            foreach (EtimKenmerk ek in kenmerkArray)
            {
                AddItem(ek);
            }
        }

        #endregion

        #region Methods

        public EtimKenmerk[] ToKenmerkArray()
        {
            // Returns the items in insertion order as a new array.
            return this.ToArray();
        }

        protected override string GetKeyForItem(EtimKenmerk item)
        {
            return item.GetKey();
        }

        public void AddItem(EtimKenmerk etimKenmerk)
        {
            if (etimKenmerk == null)
                return;

            // Adding PosNr 3 with Eccode "X" twice keeps only the first item and raises no error.
            if (!this.Contains(etimKenmerk.GetKey()))
            {
                this.Add(etimKenmerk);
            }  
        }

        public void AddRange(EtimKenmerkCollection etimKenmerken)
        {
            if(etimKenmerken == null)
                    return;

            foreach (EtimKenmerk ek in etimKenmerken)
            {
                AddItem(ek);
            }
        }

        /// <summary>
        /// Returns a CloneValues of this EtimKenmerkCollection.
        /// </summary>
        public EtimKenmerkCollection CloneValues()
        {
            if (this == null)
                return null;

            EtimKenmerkCollection c = new EtimKenmerkCollection();
            foreach (EtimKenmerk ek in this)
            {
            
                // Adds the clones directly; their keys equal those of the source items, which were
                // already unique in this collection.
                c.Add(ek.CloneValues());
            }

            return c;
        }

        #endregion
    }
}
