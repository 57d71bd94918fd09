/*
 * Keeps PropertyName items indexed by Code; adding a duplicate code throws.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	public class PropertyNameCollection : KeyedCollection<string, PropertyName>
	{
		protected override string GetKeyForItem(PropertyName item)
		{
			return item.Code;
		}
	}
}
