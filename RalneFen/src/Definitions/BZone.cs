using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    /// <summary>
    /// A named group of rooms, serialized by the keys "Name" and "Rooms".
    /// </summary>
    [Serializable]
    public class BZone : ISerializable
    {
        // Member Variables
        public string Name { get; set; }

        // Other Declarations
        private List<BRoom> Rooms;

        /// <summary>
        /// Constructor
        /// </summary>
        public BZone()
        {
            this.Name = null;
            this.Rooms = new List<BRoom>();
        }

        /// <summary>
        /// Add a room to the zone
        /// </summary>
        /// <param name="room"></param>
        public void AddRoom(BRoom room)
        {
            // Rooms are added by reference and no check stops the same room from being added
            // twice.
            this.Rooms.Add(room);
        }

        /// <summary>
        /// Add multiple rooms to the zone
        /// </summary>
        /// <param name="rooms"></param>
        public void AddRooms(List<BRoom> rooms)
        {
            // A null list adds nothing; null rooms inside a list are kept.
            if (rooms == null)
                return;

            foreach (BRoom room in rooms)
                this.Rooms.Add(room);
        }

        /// <summary>
        /// Get all rooms of this zone
        /// </summary>
        public List<BRoom> GetRooms
        {
            get { return this.Rooms; }
        }



        // Deserialization constructor.
        protected BZone(SerializationInfo info, StreamingContext context)
        {
            // With a null info the rooms list stays null.
            if (info == null)
                return;

            this.Name = (string)info.GetValue("Name", typeof(string));
            this.Rooms = (List<BRoom>)info.GetValue("Rooms", typeof(List<BRoom>));
        }


        // Serialization function.
        [System.Security.Permissions.SecurityPermission(
        System.Security.Permissions.SecurityAction.LinkDemand,
        Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            info.AddValue("Name", Name);
            info.AddValue("Rooms", Rooms);
        }
    }
}
