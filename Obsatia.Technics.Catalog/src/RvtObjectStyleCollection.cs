using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	/// <summary>Auto generated comment.</summary>
    public class RvtObjectStyleCollection : KeyedCollection<string, RvtObjectStyle>
	{
		/// <summary>Initializes a new instance of ObjectStyleCollection.</summary>
        public RvtObjectStyleCollection()
			: base() { }
		/// <summary>Auto generated constructor comment.</summary>
		/// <param name="array">Auto generated param comment.</param>
        public RvtObjectStyleCollection(RvtObjectStyle[] array)
			: base()
		{
			// A null array yields an empty collection rather than an exception.
			if (array == null) return;
			foreach (RvtObjectStyle item in array)
			{
				this.Add(item);
			}
		}

		/// <summary>Auto generated method comment.</summary>
		/// <param name="item">Auto generated param comment.</param>
		/// <returns>Auto generated method comment.</returns>
		protected override string GetKeyForItem(RvtObjectStyle item)
		{
			// The style code is the key, so duplicate codes make Add throw and a null code cannot
			// be looked up by key.
			return item.Code;
		}
	}
}
