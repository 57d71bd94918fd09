/*
 * Holds one group entry made of a group name, an element id and a primary flag, which start as
 * null, null and false. The protected constructor reads back the three keys that GetObjectData
 * writes, under the same names.
 */
using System.Runtime.Serialization;
using System.Security.Permissions;

using System;

namespace RalneFen.Definitions
{
	[Serializable()]
	public class GroupItem
	{
		public string GroupName		{ get; set; }
		
		public string ElementId		{ get; set; }
		
		public bool PrimaryElement	{ get; set; }

		public GroupItem()
		{
			GroupName = null;
			ElementId = null;
			PrimaryElement = false;
		}

		#region ISerializable Members

		protected GroupItem(SerializationInfo info, StreamingContext context)
		{
			if ( info == null )
					return;
			
			GroupName = (string)info.GetValue("GroupName", typeof(string));
			ElementId = (string)info.GetValue("ElementId", typeof(string));
			// GetValue throws if the PrimaryElement key is absent, so stored data must carry all
			// three keys.
			PrimaryElement = (bool)info.GetValue("PrimaryElement", typeof(bool));
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if ( info == null )
					return;

			info.AddValue("GroupName", GroupName);
			info.AddValue("ElementId", ElementId);
			info.AddValue("PrimaryElement", PrimaryElement);
		}

		#endregion
	}
}
