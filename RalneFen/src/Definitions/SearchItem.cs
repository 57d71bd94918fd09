/*
 * SearchItem is a record of eleven text fields describing one search entry, with binary
 * serialization through ISerializable. GetObjectData stores each property under its own name and
 * the protected constructor reads each one back under the same key, so both lists must stay in
 * step.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class SearchItem : ISerializable
    {
        #region properties and fields
        public String Library { get; set; }

        public String RevitVersion { get; set; }

        public String ContentId { get; set; }

        public String CreatedBy { get; set; }

        public String DatePublished { get; set; }

        public String RFAUri { get; set; }

        public String CategoryName { get; set; }

        public String FamilyName { get; set; }

        public String ComponentType { get; set; }

        public String Body { get; set; }
        public string CustomParameters { get; set; }
        #endregion
        
        /// <summary>
        /// Sets every property to null explicitly; these are also the auto-property defaults.
        /// </summary>
        public SearchItem()
        {
            Library = null;
            RevitVersion = null;
            ContentId = null;
            CreatedBy = null;
            DatePublished = null;
            RFAUri = null;
            CategoryName = null;
            FamilyName = null;
            ComponentType = null;
            Body = null;
            CustomParameters = null;
        }

        /// <summary>
        /// Reads all eleven keys without checking MemberCount. SerializationInfo.GetValue throws
        /// SerializationException for a missing key, so data lacking any of them, CustomParameters
        /// included, fails to load. A null info returns at once and leaves every property null.
        /// </summary>
        protected SearchItem (SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;

		    Library = (String) info.GetValue("Library", typeof (String));
		    RevitVersion = (String) info.GetValue("RevitVersion", typeof (String));
		    ContentId = (String) info.GetValue("ContentId", typeof (String));
		    CreatedBy = (String) info.GetValue("CreatedBy", typeof (String));
		    DatePublished = (String) info.GetValue("DatePublished", typeof (String));
		    RFAUri = (String) info.GetValue("RFAUri", typeof (String));
		    CategoryName = (String) info.GetValue("CategoryName", typeof (String));
		    FamilyName = (String) info.GetValue("FamilyName", typeof (String));
		    ComponentType = (String) info.GetValue("ComponentType", typeof (String));
		    Body = (String) info.GetValue("Body", typeof (String));
		    CustomParameters = (String) info.GetValue("CustomParameters", typeof(String));


        }

        /// <summary>
        /// Writes the same eleven keys that the constructor reads; a null value is stored as null
        /// and read back as null.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand,
            Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			
			info.AddValue("Library", Library);
		    info.AddValue("RevitVersion", RevitVersion);
		    info.AddValue("ContentId", ContentId);
		    info.AddValue("CreatedBy", CreatedBy);
		    info.AddValue("DatePublished", DatePublished);
		    info.AddValue("RFAUri", RFAUri);
		    info.AddValue("CategoryName", CategoryName);
		    info.AddValue("FamilyName", FamilyName);
		    info.AddValue("ComponentType", ComponentType);
		    info.AddValue("Body", Body);
		    info.AddValue("CustomParameters", CustomParameters);
        }
    }
}
