using System;
using System.Collections.ObjectModel;

namespace RalneFen.Definitions
{
    /// <summary>
    /// One room of a saved snapshot, with the keys of the elements that bound it.
    /// </summary>
    [Serializable]
    public class BaselineRoom
    {
        public int RoomId { get; set; }

        public int HostInstanceId { get; set; }

        public string RoomNumber { get; set; }

        public string RoomName { get; set; }

        private Collection<string> RoomBoundary = new Collection<string>();

        public Collection<string> GetRoomBoundary
        {
            get { return RoomBoundary; }
        }

        public void AddBoundary(string boundaryKey)
        {
            RoomBoundary.Add(boundaryKey);
        }
    }
}
