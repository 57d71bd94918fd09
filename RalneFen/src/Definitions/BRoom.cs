/*
 * Models a room as a fixed set of descriptive strings (number, name, finishes, phase, level,
 * limits and offsets) plus two integer ids. It also owns two growing lists: the faces that bound
 * it and its extra parameters. Faces and parameters are appended one at a time or from a list, and
 * the Get properties return those same lists, so the room's contents can also be changed through
 * them. ISerializable is implemented by hand: GetObjectData writes twenty named values and the
 * protected constructor reads the same twenty back, so both must be kept in step when a property
 * is added or renamed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable]
    public class BRoom : ISerializable
    {

        // Property Declarations
        public int RoomId { get; set; }
        public string RoomNumber { get; set; }
        public string RoomName { get; set; }
        public string DesignOption { get; set; }
        public string Comments { get; set; }
        public string Occupancy { get; set; }
        public string Department { get; set; }
        public string BaseFinish { get; set; }
        public string CeilingFinish { get; set; }
        public string WallFinish { get; set; }
        public string FloorFinish { get; set; }
        public string Occupant { get; set; }
        public string Phase { get; set; }
        public string Level { get; set; }
        /// <summary>
        /// UpperLimit, LimitOffset and BaseOffset are stored as text, so this class does no numeric
        /// conversion or unit handling on them.
        /// </summary>
        public string UpperLimit { get; set; }
        public string LimitOffset { get; set; }
        public string BaseOffset { get; set; }
        /// <summary>
        /// Starts at zero like RoomId, which is the value a new room has before either id is set.
        /// </summary>
        public int HostInstanceId { get; set; }

        // Other declarations
        private List<BFace> RoomFaces;
        private List<BParameter> Parameters;

        /// <summary>
        /// Constructor
        /// </summary>
        public BRoom()
        {
            this.RoomId = 0;
            this.RoomNumber = null;
            this.RoomName = null;
            this.DesignOption = null;
            this.Comments = null;
            this.Occupancy = null;
            this.Department = null;
            this.BaseFinish = null;
            this.CeilingFinish = null;
            this.WallFinish = null;
            this.FloorFinish = null;
            this.Occupant = null;
            this.Phase = null;
            this.Level = null;
            this.UpperLimit = null;
            this.LimitOffset = null;
            this.BaseOffset = null;
            // Both lists are created here so AddFace and AddParameter can be called on a new room
            // without a null check.
            this.Parameters = new List<BParameter>();
            this.RoomFaces = new List<BFace>();
            this.HostInstanceId = 0;
        }

        /// <summary>
        /// Add a face to the room
        /// </summary>
        /// <param name="face"></param>
        public void AddFace(BFace face)
        {
            // Null faces and duplicates are accepted, and the list keeps insertion order.
            this.RoomFaces.Add(face);
        }

        /// <summary>
        /// Add multiple faces to the room
        /// </summary>
        /// <param name="faces"></param>
        public void AddFaces(List<BFace> faces)
        {
            // A null list is ignored. Its items are copied one by one into the room's own list, so
            // later additions to the passed list do not reach the room.
            if (faces == null)
                return;

            foreach (BFace face in faces)
                this.RoomFaces.Add(face);
        }


        /// <summary>
        /// Get all faces of this room
        /// </summary>
        public List<BFace> GetRoomFaces
        {
            // Returns the internal list itself, so a caller's Add or Remove changes the room.
            get { return this.RoomFaces; }
        }


        public void AddParameter(BParameter bParameter)
        {
            this.Parameters.Add(bParameter);
        }

        /// <summary>
        /// Add multiple parameters to the room
        /// </summary>
        /// <param name="bParameters"></param>
        public void AddParameters(List<BParameter> bParameters)
        {
            // As in AddFaces, null is skipped and the items are appended in order, duplicates
            // included.
            if (bParameters == null)
                return;

            foreach (BParameter bParameter in bParameters)
                this.Parameters.Add(bParameter);
        }

        /// <summary>
        /// Get all parameters of this room
        /// </summary>
        public List<BParameter> GetParameters
        {
            get { return this.Parameters; }
        }


        // Deserialization constructor.
        protected BRoom(SerializationInfo info, StreamingContext context)
        {
            // Null info leaves every property at its default, and both lists stay null because
            // only the default constructor creates them.
            if (info == null)
                return;

            this.RoomId = (int)info.GetValue("RoomId", typeof(int));
            this.RoomNumber = (string)info.GetValue("RoomNumber", typeof(string));
            this.RoomName = (string)info.GetValue("RoomName", typeof(string));
            this.DesignOption = (string)info.GetValue("DesignOption", typeof(string));
            this.Comments = (string)info.GetValue("Comments", typeof(string));
            this.Occupancy = (string)info.GetValue("Occupancy", typeof(string));
            this.Department = (string)info.GetValue("Department", typeof(string));
            this.BaseFinish = (string)info.GetValue("BaseFinish", typeof(string));
            this.CeilingFinish = (string)info.GetValue("CeilingFinish", typeof(string));
            this.WallFinish = (string)info.GetValue("WallFinish", typeof(string));
            this.FloorFinish = (string)info.GetValue("FloorFinish", typeof(string));
            this.Occupant = (string)info.GetValue("Occupant", typeof(string));
            this.Phase = (string)info.GetValue("Phase", typeof(string));
            this.Level = (string)info.GetValue("Level", typeof(string));
            this.UpperLimit = (string)info.GetValue("UpperLimit", typeof(string));
            this.LimitOffset = (string)info.GetValue("LimitOffset", typeof(string));
            this.BaseOffset = (string)info.GetValue("BaseOffset", typeof(string));
            // The lists are read as whole objects from the stream, so BParameter and BFace must
            // themselves be serializable.
            this.Parameters = (List<BParameter>)info.GetValue("Parameters", typeof(List<BParameter>));
            this.RoomFaces = (List<BFace>)info.GetValue("RoomFaces", typeof(List<BFace>));
            // HostInstanceId is read last, but order does not matter here because
            // SerializationInfo looks values up by name.
            this.HostInstanceId = (int)info.GetValue("HostInstanceId", typeof(int));
        }


        // Serialization function.
        [System.Security.Permissions.SecurityPermission(
        System.Security.Permissions.SecurityAction.LinkDemand,
        Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Null info makes the method write nothing.
            if (info == null)
                return;

            info.AddValue("RoomId", RoomId);
            info.AddValue("RoomNumber", RoomNumber);
            info.AddValue("RoomName", RoomName);
            info.AddValue("DesignOption", DesignOption);
            info.AddValue("Comments", Comments);
            info.AddValue("Occupancy", Occupancy);
            info.AddValue("Department", Department);
            info.AddValue("BaseFinish", BaseFinish);
            info.AddValue("CeilingFinish", CeilingFinish);
            info.AddValue("WallFinish", WallFinish);
            info.AddValue("FloorFinish", FloorFinish);
            info.AddValue("Occupant", Occupant);
            info.AddValue("Phase", Phase);
            info.AddValue("Level", Level);
            info.AddValue("UpperLimit", UpperLimit);
            info.AddValue("LimitOffset", LimitOffset);
            info.AddValue("BaseOffset", BaseOffset);
            info.AddValue("Parameters", Parameters);
            info.AddValue("RoomFaces", RoomFaces);
            info.AddValue("HostInstanceId", HostInstanceId);
        }
    }
}
