using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog
{
	/// <summary>Auto generated comment.</summary>
	public class RvtHostTypeCollection : KeyedCollection<string, RvtHostType>
	{
		/// <summary>Initializes a new instance of RvtHostTypeCollection.</summary>
		public RvtHostTypeCollection()
			: base() { }
		/// <summary>Auto generated constructor comment.</summary>
		/// <param name="array">Auto generated param comment.</param>
		public RvtHostTypeCollection(RvtHostType[] array)
			: base()
		{
			// A null array yields an empty collection rather than an exception.
			if (array == null) return;
			foreach (RvtHostType item in array)
			{
				this.Add(item);
			}
		}

		/// <summary>Auto generated method comment.</summary>
		/// <param name="item">Auto generated param comment.</param>
		/// <returns>Returns a string with the key for the specified RvtHostType.</returns>
		protected override string GetKeyForItem(RvtHostType item)
		{
			// The host type code is the key, so duplicate codes make Add throw.
			return item.Code;
		}
	}
}
