/*
 * Holds the serializable values of one material (a code, a description, a name, three flags, a CAD
 * material and a roughness) behind plain get/set properties. Apart from the null guard in
 * ToString, nothing validates or couples these values, and CloneValues copies them into a new
 * instance.
 */
using System;
using Galritra.Properties;

namespace Obsatia.Technics.Catalog
{
	[Serializable()]
	[SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotObfuscateType]
	public class Material
	{
		#region Member variables
		private int id;
		/// <summary>
		/// Starts as an empty string, but the Code setter accepts null, so ToString must allow for
		/// a null code.
		/// </summary>
		private string m_code = "";
		private string m_description = "";
		private string m_materialName = "";
		private bool m_default;
		private bool m_ribbels;
		private bool m_flexible;
		private CADMaterial m_cadMaterial;
        private double m_roughness = 0.0;
		#endregion

		#region Properties
		public virtual int Id
		{
			get { return id; }
			set { id = value; }
		}


		public virtual string Code
		{
			get { return m_code; }
			set { 
				m_code = value; 
			}
		}

        /// <summary>
        /// Returns the code as the text form, giving "" instead of null when Code was set to null.
        /// </summary>
        public override string ToString()
        {
            if (m_code == null)
            {
                return "";
            }
            else
            {
                return m_code;
            }
        }
		public virtual string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public string MaterialName
		{
			get { return m_materialName; }
			set { m_materialName = value; }
		}
		public virtual bool Default
		{
			get { return m_default; }
			set { m_default = value; }
		}

		public bool Ribbels
		{
			get { return m_ribbels; }
			set { m_ribbels = value; }
		}
		public bool Flexible
		{
			get { return m_flexible; }
			set { m_flexible = value; }
		}
		public CADMaterial CadMaterial
		{
			get { return m_cadMaterial; }
			set { m_cadMaterial = value; }
		}
        public double Roughness
        {
            get { return m_roughness; }
            set { m_roughness = value; }
        }
		#endregion


		/// <summary>
		/// MemberwiseClone makes a shallow copy: value fields and string references are duplicated,
		/// but the clone shares the same CADMaterial instance, so changes made through one object's
		/// CadMaterial show in the other.
		/// </summary>
		public Material CloneValues()
		{
		    return (Material)MemberwiseClone();
		}
	}
}
