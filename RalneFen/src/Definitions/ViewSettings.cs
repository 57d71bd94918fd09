/*
 * Stores the settings for one generated view and its viewport placement, and serializes them by
 * name through ISerializable. GetObjectData writes sixteen named values in a fixed order, and the
 * deserialization constructor first applies the parameterless defaults, then reads ten values and
 * the rest only when the stored member count is high enough. Data written with fewer members still
 * loads, with the absent settings left at their defaults.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable]
    public class ViewSettings : ISerializable
    {
        public string ViewType { get; set; }
        public string ViewName { get; set; }
        public int ViewTemplate { get; set; }
        public int ViewPort { get; set; }
        public string CutType { get; set; }
        public bool Dimensions { get; set; }
        public string DimensionTypeId { get; set; }
        public bool ElementOnly { get; set; }
        public bool CropBoxVisible { get; set; }
        public bool Tags { get; set; }
        public double FarClip { get; set; }
        public int Position { get; set; }
        public int Rotation { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public string ColumnWidths { get; set; }

        /// <summary>
        /// These are the values the deserialization constructor keeps for anything the stored data
        /// lacks; for example X and Y stay -99999 and ColumnWidths empty.
        /// </summary>
        public ViewSettings()
        {
            this.ViewType = null;
            this.ViewName = null;
            this.ViewTemplate = 0;
            this.ViewPort = 0;
            this.CutType = null;
            this.Dimensions = false;
            this.DimensionTypeId = null;
            this.ElementOnly = false;
            this.CropBoxVisible = false;
            this.Tags = false;
            this.Position = 0;
            this.Rotation = 0;
            this.FarClip = 0.0;
            this.X = -99999;
            this.Y = -99999;
            this.ColumnWidths = "";
        }

        /// <summary>
        /// Chaining to this() runs the defaults first, so a null info or a short member list still
        /// leaves every property set.
        /// </summary>
        protected ViewSettings(SerializationInfo info, StreamingContext context)
            : this()
        {
            if (info == null)
                return;

            // These ten are read unconditionally; SerializationInfo.GetValue throws a
            // SerializationException when a name is absent, so stored data has to contain at least
            // these.
            this.ViewType = (string)info.GetValue("ViewType", typeof(string));
            this.ViewName = (string)info.GetValue("ViewName", typeof(string));
            this.ViewTemplate = (int)info.GetValue("ViewTemplate", typeof(int));
            this.ViewPort = (int)info.GetValue("ViewPort", typeof(int));
            this.CutType = (string)info.GetValue("CutType", typeof(string));
            this.Dimensions = (bool)info.GetValue("Dimensions", typeof(bool));
            this.DimensionTypeId = (string)info.GetValue("DimensionTypeId", typeof(string));
            this.ElementOnly = (bool)info.GetValue("ElementOnly", typeof(bool));
            this.CropBoxVisible = (bool)info.GetValue("CropBoxVisible", typeof(bool));
            this.Position = (int)info.GetValue("Position", typeof(int));
            // Each threshold follows the write order in GetObjectData: an eleventh member is
            // Rotation, a twelfth Tags, a thirteenth FarClip, then X and Y, and a sixteenth
            // ColumnWidths. With 13 stored members, Rotation, Tags and FarClip load while X, Y and
            // ColumnWidths keep their defaults.
            if (info.MemberCount > 15)
                this.ColumnWidths = (string)info.GetValue("ColumnWidths", typeof(string));

            if (info.MemberCount > 13)
            {
                this.X = (double)info.GetValue("X", typeof(double));
                this.Y = (double)info.GetValue("Y", typeof(double));
            }
            if (info.MemberCount > 12)
                this.FarClip = (double)info.GetValue("FarClip", typeof(double));
            if (info.MemberCount > 11)
                this.Tags = (bool)info.GetValue("Tags", typeof(bool));
            if (info.MemberCount > 10)
                this.Rotation = (int)info.GetValue("Rotation", typeof(int));
        }

        /// <summary>
        /// The order of these AddValue calls sets the member counts the reader checks, so a new
        /// setting has to be written last and read under MemberCount &gt; 16.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;
            info.AddValue("ViewType", this.ViewType);
            info.AddValue("ViewName", this.ViewName);
            info.AddValue("ViewTemplate", this.ViewTemplate);
            info.AddValue("ViewPort", this.ViewPort);
            info.AddValue("CutType", this.CutType);
            info.AddValue("Dimensions", this.Dimensions);
            info.AddValue("DimensionTypeId", this.DimensionTypeId);
            info.AddValue("ElementOnly", this.ElementOnly);
            info.AddValue("CropBoxVisible", this.CropBoxVisible);
            info.AddValue("Position", this.Position);
            info.AddValue("Rotation", this.Rotation);
            info.AddValue("Tags", this.Tags);
            info.AddValue("FarClip", this.FarClip);
            info.AddValue("X", this.X);
            info.AddValue("Y", this.Y);
            info.AddValue("ColumnWidths", this.ColumnWidths);
        }
    }
}
