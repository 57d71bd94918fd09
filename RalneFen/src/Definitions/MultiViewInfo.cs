/*
 * Describes a view element with its total width and height and its list of contained views, and
 * round-trips it through .NET custom serialization by key.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable]
    public class MultiViewInfo : ISerializable
    {

        public int ElementId { get; set; }

        public string ViewName { get; set; }

        public double TotalWidth { get; set; }

        public double TotalHeight { get; set; }


        /// <summary>
        /// The default constructor sets this to an empty collection. Deserialization replaces it
        /// wholesale and writes it under the key "Views" with a capital V.
        /// </summary>
        public Collection<ViewInfo> views { get; set; }

        #region Constructors

        public MultiViewInfo()
        {

            this.TotalHeight = 0;
            this.TotalWidth = 0;
            this.ViewName = null;
            this.ElementId = 0;
            this.views = new Collection<ViewInfo>();
           
        }

        /// <summary>
        /// Keys are read in a different order than GetObjectData writes them, which works because
        /// SerializationInfo looks values up by name. When info is null nothing is assigned and the
        /// default constructor does not run, so views stays null.
        /// </summary>
        protected MultiViewInfo(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            this.ViewName = (string)info.GetValue("ViewName", typeof(string));
            this.ElementId = (int)info.GetValue("ElementId", typeof(int));
            this.TotalHeight = (double)info.GetValue("TotalHeight", typeof(double));
            this.TotalWidth = (double)info.GetValue("TotalWidth", typeof(double));
            this.views = (Collection<ViewInfo>)info.GetValue("Views", typeof(Collection<ViewInfo>));
        }
        #endregion

        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            info.AddValue("ElementId", this.ElementId);
            info.AddValue("ViewName", this.ViewName);
            info.AddValue("TotalHeight", this.TotalHeight);
            info.AddValue("TotalWidth", this.TotalWidth);
            info.AddValue("Views", this.views);
        }
        #endregion
    }
}
