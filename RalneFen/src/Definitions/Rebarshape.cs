/*
 * Rebarshape describes one shape by id, name, preview bitmap and dimension text, and takes part in
 * binary serialization through ISerializable. GetObjectData writes five named values and the
 * protected constructor reads them back under the same names, so a key must change in both places
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [SerializableAttribute()]
    public class Rebarshape : ISerializable
    {
        #region properties and fields
        public int ShapeId { get; set; }
        /// <summary>
        /// Rebar shape name, eg Shape01
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Graphical preview
        /// </summary>
        public Bitmap PreviewImage { get; set; }
        /// <summary>
        /// List of shape dimension names
        /// </summary>
        public string Dimensions { get; set; }
        /// <summary>
        /// Dimension values separated with "_"
        /// </summary>
        public string DimensionString { get; set; }
        #endregion
        public Rebarshape()
        {
            ShapeId = 0;
			Name = null;
			PreviewImage = null;
			Dimensions = null;
			DimensionString = null;
        }

        /// <summary>
        /// A null info returns at once, leaving the properties at their defaults. Dimensions is
        /// read only when more than three members are stored and DimensionString only when more
        /// than four, so data holding just the first three values still loads.
        /// </summary>
        protected Rebarshape(SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			
			ShapeId = (int)info.GetValue("ShapeId", typeof(int));
			Name = (string)info.GetValue("Name", typeof(string));
			PreviewImage = (Bitmap)info.GetValue("PreviewImage", typeof(Bitmap));
			if(info.MemberCount > 3)
			{
				Dimensions = (string)info.GetValue("Dimensions", typeof(string));
			}
			if(info.MemberCount > 4)
			{
				DimensionString = (string)info.GetValue("DimensionString", typeof(string));
			}
		}

        [SecurityPermissionAttribute(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(info == null) return;
			
			info.AddValue("ShapeId", ShapeId);
			info.AddValue("Name", Name);
			// The bitmap is serialized along with the object; a null preview is stored as null.
			info.AddValue("PreviewImage", PreviewImage);
			info.AddValue("Dimensions", Dimensions);
			info.AddValue("DimensionString", DimensionString);

		}
    }
}
