using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
	[DoNotPruneType]
	[DoNotObfuscateType]
	[Serializable]
	public class RvtHostType
	{
		/// <summary>
		/// Id 0 is the "not set" value that the controller lookups treat as "search by code
		/// instead".
		/// </summary>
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
		/// <summary>
		/// Fields start empty rather than null, but the setters accept null, which is why ToString
		/// still checks for it.
		/// </summary>
		private string m_code = string.Empty;
		private string m_description = string.Empty;
		private string m_PDF = string.Empty;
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
			if (m_code == null) return string.Empty;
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

		/// <summary>Gets or sets the local file path of the PDF file associated with this host
		/// type (if specified).</summary>
		public string PDF
		{
			get
			{
				return m_PDF;
			}
			set
			{
				m_PDF = value;
			}
		}

		/// <summary>Clones the value types (not reference types) of this instance and returns
		/// the clone.</summary>
		/// <returns>Auto generated method comment.</returns>
		/// <remarks>The reason for not implementing the ICloneable interface is that the Type
		/// returned by the Clone method is hard to convert to the proper RvtHostType type.</remarks>
		public RvtHostType CloneValues()
		{
			// MemberwiseClone copies field values only; the strings are shared with the original,
			// which is harmless because strings are immutable.
			return this.MemberwiseClone() as RvtHostType;
		}
	}
}
