/*
 * SearchItems wraps a Collection<SearchItem> and serializes it whole under the key
 * "SearchItemList", which the protected constructor reads back.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;

using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class SearchItems : ISerializable
    {
        #region properties and fields
        /// <summary>
        /// Search item list
        /// </summary>
        private Collection<SearchItem> SearchItemList = null;

        #endregion properties and fields

        public SearchItems()
	    {
	        SearchItemList = new Collection<SearchItem>();
	    }

	    protected SearchItems (SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			
			SearchItemList = (Collection<SearchItem>)info.GetValue("SearchItemList", typeof(Collection<SearchItem>) );
		}

		/// <summary>
		/// Appends without checking, so duplicates and null entries are kept.
		/// </summary>
		public void AddSearchItem(SearchItem searchItem)
		{
			SearchItemList.Add(searchItem);
		}

		/// <summary>
		/// Returns the live collection, not a copy, so changes made by callers alter this object
		/// and what GetObjectData writes.
		/// </summary>
		public Collection<SearchItem> GetSearchItems
		{
			get { return SearchItemList; }
		}

		[SecurityPermissionAttribute(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			
			info.AddValue("SearchItemList", SearchItemList);
		}
    }
}
