using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	public class SymbolConnectorCollection : Collection<SymbolConnector>
	{
		public SymbolConnectorCollection()
		{
		}

		/// <summary>
		/// A null array gives an empty collection.
		/// </summary>
		public SymbolConnectorCollection(SymbolConnector[] array)
		{
			if (array == null)
			{
				return;
			}
			SymbolConnector[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				SymbolConnector item = array2[i];
				base.Add(item);
			}
		}
	}
}
