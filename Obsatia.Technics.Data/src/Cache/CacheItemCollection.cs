/*
 * One named cache partition whose entries are keyed by CacheItem.Key; Id names the partition and
 * is fixed at construction.
 */
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Data.Cache 
{
	internal class CacheItemCollection : KeyedCollection<string,CacheItem>
	{
		private string m_id;
		
		public CacheItemCollection(string id):base() 
		{
			m_id = id;
		}

		public string Id 
		{
			get 
			{
				return m_id;
			}
		}

		protected override string GetKeyForItem(CacheItem item)
		{
			return item.Key;
		}
	}
}
