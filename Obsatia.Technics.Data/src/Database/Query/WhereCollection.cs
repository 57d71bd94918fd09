using System;
using System.Collections;

namespace Obsatia.Technics.Data.Database.Query
{
	/// <summary>
	/// List of filters with a string key made by joining the filter keys in order of addition.
	/// </summary>
	public class WhereCollection : CollectionBase
	{
		#region Constructors
		public WhereCollection() : base()
		{
			m_key = "";
		}
		#endregion

		public Where this[ int index ]  
		{
			get  
			{
				return( (Where) InnerList[index] );
			}
		}
		
		private string m_key;
		public string Key
		{
			get { return m_key; }
		}

		/// <summary>
		/// Adds an item to the collection. 
		/// </summary>
		/// <param name="where">The item to add.</param>
		public int Add (Where where)
		{
			// The key grows on Add, so equal filter sets added in a different order produce
			// different keys.
			m_key += where.Key;
			if (where.Wheres.Count > 0)
			{
				m_key += where.Wheres.Key;
			}			
			return InnerList.Add( where );
		}

		/// <summary>
		/// Determines whether the collection contains the specified item..
		/// </summary>
		/// <param name="where">The object to locate in the collection.</param>
		/// <returns></returns>
		public bool Contains(Where where)
		{
			// Uses a substring search on the combined key, so one key that appears inside another
			// key also counts as a match.
			return (m_key.IndexOf(where.Key) >= 0);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <param name="where">The object to remove from the collection.</param>
		public void Remove(Where where)
		{
			InnerList.Remove(where);
			// Replace removes every matching fragment from the key, even when a duplicate filter
			// is still in the list.
			m_key = m_key.Replace(where.Key, "");
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public new void Clear()
		{
			m_key = "";
			base.Clear();
		}

		/// <summary>
		/// Compares the wheres checking if they are the same.
		/// </summary>
		/// <param name="wheres"></param>
		/// <returns></returns>
		public bool Compare(WhereCollection wheres)
		{
			// A null argument matches only an empty collection.
			if (wheres == null) { return m_key == ""; }
			return wheres.Key == m_key;
		}

		/// <summary>
		/// Reutrns a shallow clone of the current object.
		/// </summary>
		/// <returns></returns>
		public WhereCollection CloneValues()
		{
			// The clone gets its own inner list holding the same filters, and its own copy of the
			// key string.
			WhereCollection clone = new WhereCollection();
			clone.InnerList.AddRange(this.InnerList);
			clone.m_key = m_key;
			return clone;
		}
	}
}
