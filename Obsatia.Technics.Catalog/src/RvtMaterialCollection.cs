using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	/// <summary>Auto generated comment.</summary>
	public class RvtMaterialCollection : KeyedCollection<string, RvtMaterial>
	{
		/// <summary>Initializes a new instance of RvtMaterialCollection.</summary>
		public RvtMaterialCollection()
			: base() { }
		/// <summary>Auto generated constructor comment.</summary>
		/// <param name="array">Auto generated param comment.</param>
		public RvtMaterialCollection(RvtMaterial[] array)
			: base()
		{
			// A null array yields an empty collection rather than an exception.
			if (array == null) return;
			foreach (RvtMaterial item in array)
			{
				this.Add(item);
			}
		}

		/// <summary>Auto generated method comment.</summary>
		/// <param name="item">Auto generated param comment.</param>
		/// <returns>Auto generated method comment.</returns>
		protected override string GetKeyForItem(RvtMaterial item)
		{
			// The material code is the key, so duplicate codes make Add throw.
			return item.Code;
		}
	}
}
