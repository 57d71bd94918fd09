using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	/// <summary>
	/// The array constructor skips a null array and adds the items in order.
	/// </summary>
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
			RiseDropSymbol[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				RiseDropSymbol item = array2[i];
				base.Add(item);
			}
		}
	}
}
