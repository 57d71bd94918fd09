/*
 * Stores domains keyed by their Code, so a domain can be found by its code string.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
    public class DomainCollection : KeyedCollection<string, Domain>
    {
        protected override string GetKeyForItem(Domain item)
        {
            return item.Code;
        }
    }
}
