/*
 * Root of a serialized baseline: client, project and baseline identifiers, plus collections of
 * families, levels, rooms, materials, parts and rebar shapes. Add methods append to those
 * collections, and the Get properties return the same collection objects, so callers can change
 * them directly. Serialization goes through ISerializable with one key per field, and the reading
 * constructor accepts streams with eight or nine members. EqualTo compares only the identifiers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class Baseline : ISerializable
    {
        public string ClientId { get; set; }

        public int ProjectId { get; set; }

        public string BaselineId { get; set; }


        /// <summary>
        /// These are private, but each can be reached and changed through its Get property. No Add
        /// method checks for duplicates or null items.
        /// </summary>
        private Collection<BaselineFamily> Families;
        private Collection<LevelInformation> Levels;
        private Collection<BaselineRoom> Rooms;
        private Collection<BaselineMaterial> Materials;
        private Collection<BaselinePartInformation> Parts;
        private Collection<Rebarshape> Shapes;

        public Baseline()
        {
            ClientId = null;
            ProjectId = 0;
            BaselineId = null;
            Families = new Collection<BaselineFamily>();
            Levels = new Collection<LevelInformation>();
            Rooms = new Collection<BaselineRoom>();
            Materials = new Collection<BaselineMaterial>();
            Parts = new Collection<BaselinePartInformation>();
            Shapes = new Collection<Rebarshape>();
        }
        public Collection<Rebarshape> GetShapes
        {
            get { return Shapes; }
        }
        public Collection<BaselineFamily> GetFamilies
        {
            get { return Families; }
        }
        public Collection<LevelInformation> GetLevels
        {
            get { return Levels; }

        }
        public Collection<BaselineRoom> GetRooms
        {
            get { return Rooms; }
        }
        /// <summary>
        /// Tags each boundary as elementId, then "_H", then the host id, so element "123" in host
        /// 45 becomes "123_H45". Every room that matches both roomId and hostInstanceId gets the
        /// tag unless its boundary list already contains it, so repeating a call adds no
        /// duplicates. If no room matches, nothing happens.
        /// </summary>
        public void AddRoomBoundary(int hostInstanceId, int roomId, string elementId)
        {
            foreach (var baselineRoom in Rooms)
            {
                if (baselineRoom.RoomId == roomId && baselineRoom.HostInstanceId == hostInstanceId && !baselineRoom.GetRoomBoundary.Contains(elementId + "_H" + hostInstanceId.ToString()))
                {
                    baselineRoom.AddBoundary(elementId + "_H" + hostInstanceId.ToString());
                }
            }
        }
        public Collection<BaselineMaterial> GetMaterials
        {
            get { return Materials; }

        }
        public Collection<BaselinePartInformation> GetParts
        {
            get { return Parts; }
        }
        public void AddFamily(BaselineFamily baselineFamily)
        {
            Families.Add(baselineFamily);
        }
        public void AddLevel(LevelInformation levelInformation)
        {
            Levels.Add(levelInformation);
        }
        public void AddRoom(BaselineRoom baselineRoom)
        {
            Rooms.Add(baselineRoom);
        }
        public void AddMaterial(BaselineMaterial baselineMaterial)
        {
            Materials.Add(baselineMaterial);
        }
        public void AddPart(BaselinePartInformation baselinePartInformation)
        {
            Parts.Add(baselinePartInformation);
        }
        public void AddShape(Rebarshape rebarshape)
        {
            Shapes.Add(rebarshape);
        }

        /// <summary>
        /// Runs instead of the parameterless constructor during deserialization, so no defaults are
        /// set here. A stream with fewer than eight members returns before anything is read,
        /// leaving the identifiers and every collection unset.
        /// </summary>
        protected Baseline(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }

            if (info.MemberCount < 8)
            {
                // older file, ontbreken nog laatste eenheden
                return;
            }


            // Keys must match the names written by GetObjectData, because GetValue throws
            // SerializationException when a key is missing.
            ClientId = (string)info.GetValue("ClientId", typeof(string));
            ProjectId = (int)info.GetValue("ProjectId", typeof(int));
            BaselineId = (string)info.GetValue("BaselineId", typeof(string));
            Families = (Collection<BaselineFamily>)info.GetValue("Families", typeof(Collection<BaselineFamily>));
            Levels = (Collection<LevelInformation>)info.GetValue("Levels", typeof(Collection<LevelInformation>));
            Rooms = (Collection<BaselineRoom>)info.GetValue("Rooms", typeof(Collection<BaselineRoom>));
            Materials = (Collection<BaselineMaterial>)info.GetValue("Materials", typeof(Collection<BaselineMaterial>));
            Parts = (Collection<BaselinePartInformation>)info.GetValue("Parts", typeof(Collection<BaselinePartInformation>));
            // Files with exactly 8 members lack Shapes, so Shapes starts empty.
            if (info.MemberCount > 8)
            {
                Shapes = (Collection<Rebarshape>)info.GetValue("Shapes", typeof(Collection<Rebarshape>));
            }
            else
            {
                Shapes = new Collection<Rebarshape>();
            }
        }
        /// <summary>
        /// Writes nine members, and the reading constructor depends on that count. Shapes is
        /// written last, so a stream without it has exactly eight. Adding a key changes
        /// MemberCount, and the constructor's checks must be changed to match.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("ClientId", ClientId);
            info.AddValue("ProjectId", ProjectId);
            info.AddValue("BaselineId", BaselineId);
            info.AddValue("Families", Families);
            info.AddValue("Levels", Levels);
            info.AddValue("Rooms", Rooms);
            info.AddValue("Materials", Materials);
            info.AddValue("Parts", Parts);
            info.AddValue("Shapes", Shapes);
        }

        /// <summary>
        /// Two baselines count as equal when ClientId, ProjectId and BaselineId all match. Strings
        /// are compared ordinally, and null equals only null. Collection contents are not compared,
        /// and a null argument gives false.
        /// </summary>
        public bool EqualTo(Baseline compareBaseline)
        {
            if (compareBaseline == null)
            {
                return false;
            }

            if (ClientId != compareBaseline.ClientId)
            {
                return false;
            }

            if (ProjectId != compareBaseline.ProjectId)
            {
                return false;
            }

            if (BaselineId != compareBaseline.BaselineId)
            {
                return false;
            }

            return true;
        }
    }
}
