/*
 * Stores objects under string keys in named partitions that live in one static collection, so
 * every Cache built with the same id reads and writes the same items. The constructor picks the
 * partition, using "Default" when the id is null, and creates it on first use. Every later call
 * reaches that partition through m_cacheId. Set removes any entry with the key before adding,
 * because a keyed collection rejects a second item with the same key.
 */
using System;
using Obsatia.Technics;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Data.Cache
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class Cache
	{
		private static Obsatia.Technics.Data.Cache.CacheCollection s_globalCache = new Obsatia.Technics.Data.Cache.CacheCollection();

		// Obligatory field for all members of containers
		private string m_cacheId = "Default";

		public Cache(string cacheId)
		{
			if (cacheId != null)
			{
				m_cacheId = cacheId;
			}

			if (!s_globalCache.Contains(m_cacheId))
			{
				s_globalCache.Add(new CacheItemCollection(m_cacheId));	
			}
		}
		
		public int Count
		{
			get
			{
				return getCacheItemCount();
			}
		}

		public object this[string id]
		{
			get
			{
				return getCacheItem(id);
			}
		}

		public void Set(string id, object o)
		{
			removeCacheItem(id);
			setCacheItem(id, o);
		}

		public void Set(string id, object o, CacheType type)
		{
			removeCacheItem(id);
			setCacheItem(id, o);
		}

		/// <summary>
		/// The index is the position in insertion order. Set on an existing key removes and re-adds
		/// it, so that key moves to the last index.
		/// </summary>
		public string GetKey(int index)
		{
			return getCacheItemId(index);
		}

		public bool Contains(string id)
		{
			// An entry stored with a null value counts as absent here, though it still adds to
			// Count.
			return hasCacheItem(id) && (getCacheItem(id) != null);
		}

		public void Remove(string id)
		{
			removeCacheItem(id);
		}

		public void Flush()
		{
			removeAll();
		}

		protected int getCacheItemCount()
		{
			return s_globalCache[m_cacheId].Count;
		}

		/// <summary>
		/// Stores the object under the specified id in this cache.
		/// </summary>
		protected void setCacheItem(string id, object o)
		{
			CacheItem cacheItem = new CacheItem();
			cacheItem.Key	= id;
			cacheItem.Value	= o;

			s_globalCache[m_cacheId].Add(cacheItem);
		}

		protected object getCacheItem(string id)
		{
			if (s_globalCache[m_cacheId].Contains(id))
			{
				return s_globalCache[m_cacheId][id].Value;
			}
			else 
			{
				return null;
			}	
		}

		protected string getCacheItemId(int index)
		{
			return s_globalCache[m_cacheId][index].Key;
		}

		protected void removeCacheItem(string id)
		{
			if (s_globalCache[m_cacheId].Contains(id))
			{
				s_globalCache[m_cacheId].Remove(id);
			}
		}

		protected bool hasCacheItem(string id)
		{
			return s_globalCache[m_cacheId].Contains(id);
		}

		protected void removeAll()
		{
			foreach (CacheItemCollection cache in s_globalCache)
			{
				cache.Clear();
			}
		}
	}
}
