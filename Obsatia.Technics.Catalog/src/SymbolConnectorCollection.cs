/*
 * Ordered list of SymbolConnector items that can be filled from an array; a null array gives an
 * empty collection.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	public class SymbolConnectorCollection : Collection<SymbolConnector>
	{
		public SymbolConnectorCollection()
		{
		}

		public SymbolConnectorCollection(SymbolConnector[] array)
		{
			if (array == null)
			{
				return;
			}
			for (int i = 0; i < array.Length; i++)
			{
				SymbolConnector item = array[i];
				base.Add(item);
			}
		}
	}
}
