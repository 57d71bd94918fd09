/*
 * One view placed on a sheet, with its id, position pair, row number, rotation, viewport and phase
 * ids, hide info and source type. It serializes through `ISerializable`, with `GetObjectData` and
 * the protected constructor using the same eight key names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalneFen.Definitions
{
    [Serializable]
    public class TPView : ISerializable
    {
        public int ViewId { get; set; }
        /// <summary>
        /// The two coordinates travel as one `KeyValuePair`, so they are written and read as a
        /// single serialized value.
        /// </summary>
        public KeyValuePair<double, double> Position { get; set; }
        public int RowNumber { get; set; }
        public int Rotation { get; set; }
        public int ViewPortId { get; set; }
        public int ViewPhaseId { get; set; }
        public string HideInfo { get; set; }
        public string SourceType { get; set; }

        public TPView()
        {
            ViewId = 0;
            // A default pair, holding 0 and 0.
            Position = new KeyValuePair<double, double>();
            RowNumber = 0;
            Rotation = 0;
            ViewPortId = 0;
            ViewPhaseId = 0;
            HideInfo = null;
            SourceType = null;
        }

        /// <summary>
        /// All eight keys are required, because `GetValue` throws when a name is missing. A null
        /// `info` leaves every property at its type default instead of the values the parameterless
        /// constructor assigns.
        /// </summary>
        protected TPView(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            ViewId = (int)info.GetValue("ViewId", typeof(int));
            Position = (KeyValuePair<double, double>)info.GetValue("Position", typeof(KeyValuePair<double, double>));
            RowNumber = (int)info.GetValue("RowNumber", typeof(int));
            Rotation = (int)info.GetValue("Rotation", typeof(int));
            ViewPortId = (int)info.GetValue("ViewPortId", typeof(int));
            ViewPhaseId = (int)info.GetValue("ViewPhaseId", typeof(int));
            HideInfo = (string)info.GetValue("HideInfo", typeof(string));
            SourceType = (string)info.GetValue("SourceType", typeof(string));
        }

        /// <summary>
        /// Key names here must match the constructor above exactly, including the "Position" pair.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("ViewId", ViewId);
            info.AddValue("Position", Position);
            info.AddValue("RowNumber", RowNumber);
            info.AddValue("Rotation", Rotation);
            info.AddValue("ViewPortId", ViewPortId);
            info.AddValue("ViewPhaseId", ViewPhaseId);
            info.AddValue("HideInfo", HideInfo);
            info.AddValue("SourceType", SourceType);
        }

        public override string ToString()
        {
            // For example, id 12 in row 3 with source "Plan" gives "Id 12 for row 3 (Plan)".
            return String.Format("Id {0} for row {1} ({2})", ViewId, RowNumber, SourceType);
        }
    }
}
