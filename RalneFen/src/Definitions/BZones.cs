/*
 * Groups BZone objects under a PublishId and serializes both values by hand. A new instance stamps
 * PublishId from the local clock, while a deserialized one takes the stored id. Zones are only
 * ever appended, and GetZones returns the live list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable]
    public class BZones : ISerializable
    {
        // Member Declarations
        public string PublishId { get; set; }
        private List<BZone> Zones;

        /// <summary>
        /// Constructor
        /// </summary>
        public BZones()
        {
            // The format gives a four-digit year, month and day, an underscore, then 24-hour
            // hours, minutes and seconds. Two instances made in the same second receive the same
            // id, and the public setter can overwrite it.
            this.PublishId = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            this.Zones = new List<BZone>();
        }

        /// <summary>
        /// Add a zone
        /// </summary>
        /// <param name="zone"></param>
        public void AddZone(BZone zone)
        {
            this.Zones.Add(zone);
        }

        /// <summary>
        /// Get the zones
        /// </summary>
        public List<BZone> GetZones
        {
            get
            {
                return this.Zones;
            }
        }


        // Deserialization constructor.
        protected BZones(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            this.PublishId = (string)info.GetValue("PublishId", typeof(string));
            // Null info leaves Zones null, since only the default constructor creates the list.
            this.Zones = (List<BZone>)info.GetValue("Zones", typeof(List<BZone>));
        }


        // Serialization function.
        [System.Security.Permissions.SecurityPermission(
        System.Security.Permissions.SecurityAction.LinkDemand,
        Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            info.AddValue("PublishId", PublishId);
            info.AddValue("Zones", Zones);
        }
    }
}
