/*
 * Keeps NameValue entries unique by Name. FindValue does a linear search for the first entry whose
 * ObjectValue equals a given value.
 */
using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    public class NameValueCollection : KeyedCollection<string, NameValue>
    {
        protected override string GetKeyForItem(NameValue item)
        {
            return item.Name;
        }

        public string FindValue(Object value)
        {
            string name = null;
            foreach (NameValue nameValue in this)
            {
                // Equals on boxed values is type-strict: a stored 2.0 double does not match an int
                // 2.
                if (nameValue.ObjectValue.Equals(value))
                {
                    return nameValue.Name;
                }
            }
            return name;
        }
    }
}
