/*
 * Indexes PartParameter objects by Code so each code occurs once; AddOrReplace removes any entry
 * already holding the item's code, then appends the new item at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Obsatia.Technics.Catalog
{
    public class PartParameterCollection : KeyedCollection<string, PartParameter>
    {
        protected override string GetKeyForItem(PartParameter item)
        {
            return item.Code;
        }
        public void AddOrReplace(PartParameter item)
        {
            if (base.Contains(item.Code))
            {
                // remove item
                PartParameter key = base[item.Code];
                base.Remove(key);
            }
            base.Add(item);
        }
    }
}
