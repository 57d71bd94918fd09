/*
 * An untyped list of query items with a typed Add, which returns the new item's index, and a
 * read-only typed indexer.
 */
using System;
using System.Collections;

namespace Obsatia.Technics.Data.Database.Query
{
	public class QueryItemCollection : CollectionBase
	{
		public Int32 Add(QueryItem item)
		{
			return InnerList.Add(item);
		}

		/// <summary>
		/// QueryItemCollection constructor
		/// </summary>
		public QueryItemCollection()
		{
		}

		public QueryItem this[int index ] 
		{
			get 
			{
				return ( (QueryItem) InnerList[index] );
			}
		}
	}
}
