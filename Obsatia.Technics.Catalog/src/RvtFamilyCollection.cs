using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	/// <summary>Auto generated entity comment.</summary>
	public class RvtFamilyCollection : KeyedCollection<string, RvtFamily>
	{
		/// <summary>Initializes a new instance of RvtFamilyCollection.</summary>
		public RvtFamilyCollection()
			: base() { }
		/// <summary>Auto generated constructor comment.</summary>
		/// <param name="array">Auto generated param comment.</param>
		public RvtFamilyCollection(RvtFamily[] array)
			: base()
		{
			// A null array yields an empty collection rather than an exception.
			if (array == null) return;
			foreach (RvtFamily item in array)
			{
				this.Add(item);
			}
		}

		/// <summary>Auto generated method comment.</summary>
		/// <param name="item">Auto generated param comment.</param>
		/// <returns>Returns a string with the key for the specified RvtFamily.</returns>
		protected override string GetKeyForItem(RvtFamily item)
		{
			// The family code is the key, so two families with the same code cannot both be added;
			// KeyedCollection throws on a duplicate key, and a null code is added without a key
			// and cannot be found by key.
			return item.Code;
		}
	}
}
