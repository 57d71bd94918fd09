using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
	[DoNotPruneType]
	[DoNotObfuscateType]
	[Serializable]
    public class RvtObjectStyle
	{
		private int id = default(int);
		/// <summary>Auto generated property comment</summary>
		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		private string m_code = "";
		private string m_description = "";
		/// <summary>
		/// Line weight and colour are kept as strings; the colour uses the same "R,G,B" form as
		/// RvtMaterial.
		/// </summary>
		private string m_lineWeight = "1";
		private string m_rgbColor = "0,0,0";
		private string m_pattern = "";
		/// <summary>Auto generated property comment</summary>
		public string Code
		{
			get
			{
				return m_code;
			}
			set
			{
				m_code = value;
			}
		}

		/// <summary>Returns a string that represents the current object.</summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			if (m_code == null) return "";
			return m_code;
		}
		/// <summary>Auto generated property comment</summary>
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}
		/// <summary>Auto generated property comment</summary>
		public string LineWeight
		{
			get
			{
				return m_lineWeight;
			}
			set
			{
				m_lineWeight = value;
			}
		}
		/// <summary>Auto generated property comment</summary>
		public string RGBColor
		{
			get
			{
				return m_rgbColor;
			}
			set
			{
				m_rgbColor = value;
			}
		}
		/// <summary>Auto generated property comment</summary>
		public string Pattern
		{
			get
			{
				return m_pattern;
			}
			set
			{
				m_pattern = value;
			}
		}

        /// <summary>
        /// A material reference attached to this style.
        /// </summary>
        private RvtMaterial m_rvtMaterial;

        /// <summary>Gets or sets the RvtMaterial instance that is associated with this instance.</summary>
        public RvtMaterial RvtMaterial
        {
            get { return m_rvtMaterial; }
            set { m_rvtMaterial = value; }
        }

		/// <summary>Clones the value types (not reference types) of this instance and returns
		/// the clone.</summary>
		/// <returns>Auto generated method comment.</returns>
		/// <remarks>The reason for not implementing the ICloneable interface is that the Type
		/// returned by the Clone method is hard to convert to the proper ObjectStyle type.</remarks>
		public RvtObjectStyle CloneValues()
		{
			// The clone shares the same RvtMaterial instance with the original, so a change to
			// that material is seen through both.
			return this.MemberwiseClone() as RvtObjectStyle;
		}
	}
}
