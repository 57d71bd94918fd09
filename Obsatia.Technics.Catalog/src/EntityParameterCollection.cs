/*
 * Stores EntityParameter objects keyed by Code, so each code occurs at most once; AddOrReplace
 * swaps out an existing entry with the same code where Add would throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    public class EntityParameterCollection : KeyedCollection<string, EntityParameter>
    {
        protected override string GetKeyForItem(EntityParameter item)
        {
            return item.Code;
        }
        public void AddOrReplace(EntityParameter item)
        {
            if (base.Contains(item.Code))
            {
                // remove item
                EntityParameter key = base[item.Code];
                // Removing first means the replacement is appended at the end, not put at the old
                // position.
                base.Remove(key);
            }
            base.Add(item);
        }
    }
}
