/*
 * Ordered list of RiseDropSymbol items that can be filled from an array; a null array gives an
 * empty collection.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	public class RiseDropSymbolCollection : Collection<RiseDropSymbol>
	{
		public RiseDropSymbolCollection()
		{
		}

		public RiseDropSymbolCollection(RiseDropSymbol[] array)
		{
			if (array == null)
			{
				return;
			}
			for (int i = 0; i < array.Length; i++)
			{
				RiseDropSymbol item = array[i];
				base.Add(item);
			}
		}
	}
}
