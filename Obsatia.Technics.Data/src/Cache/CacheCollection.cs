/*
 * Holds the cache partitions keyed by their Id, so each Id maps to one partition.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Data.Cache
{
	internal class CacheCollection : KeyedCollection<string,CacheItemCollection>
	{
		#region Infrastructure
		protected override string GetKeyForItem(CacheItemCollection cache)
		{
			return cache.Id;
		}

		#endregion
	}
}
