/*
 * Holds a baseline id and an ordered list of GroupItem entries. AddItem and GetItems work on one
 * shared list, and the protected constructor reads back the BaselineId and GroupItems keys that
 * GetObjectData writes.
 */
using System.Runtime.Serialization;
using System.Security.Permissions;
using System;
using System.Collections.ObjectModel;
using RalneFen.Definitions;

namespace RalneFen.Definitions
{
	[Serializable()]
	public class GroupData
	{
		public string BaselineId { get; set; }
		
		private Collection<GroupItem> GroupItems;
		
		public GroupData()
		{
			BaselineId = null;
			GroupItems = new Collection<GroupItem>();
		}
		
		/// <summary>
		/// Returns the live list rather than a copy, so changes made through it show up in this
		/// instance.
		/// </summary>
		public Collection<GroupItem> GetItems
		{
				get { return GroupItems; }
		}
		
		public void AddItem(GroupItem groupItem)
		{
			GroupItems.Add(groupItem);
		}
		
		
		#region ISerializable Members
		
		protected GroupData(SerializationInfo info, StreamingContext context)
		{
			// With a null info the list is never created and stays null, unlike after the public
			// constructor.
			if ( info == null )
					return;
			BaselineId = (string)info.GetValue("BaselineId", typeof(string));
			GroupItems = (Collection<GroupItem>)info.GetValue("GroupItems", typeof(Collection<GroupItem>));
		}
		
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if ( info == null )
					return;
			
			info.AddValue("BaselineId", BaselineId);
			info.AddValue("GroupItems", GroupItems);
		}
		
		#endregion
	}
}
