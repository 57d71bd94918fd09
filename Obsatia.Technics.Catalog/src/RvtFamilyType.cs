/*
 * Describes one family type by name, description and image, all starting as empty strings, and can
 * copy itself.
 */
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog 
{
    [DoNotObfuscateType]
    [DoNotPruneType]
    [System.Serializable]
	public class RvtFamilyType
	{
        string m_familyTypeName = string.Empty;
        string m_description = string.Empty;
        string m_image = string.Empty;

        public string FamilyTypeName
        {
            get { return m_familyTypeName; }
            set { m_familyTypeName = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string Image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public RvtFamilyType() { }
        /// <summary>
        /// Description stays empty.
        /// </summary>
        public RvtFamilyType(string familyTypeName, string image)
        {
            m_familyTypeName = familyTypeName;
            m_image = image;
        }

        /// <summary>
        /// MemberwiseClone gives a fully independent copy here, because every field is an immutable
        /// string.
        /// </summary>
        public RvtFamilyType CloneValues()
        {
            return MemberwiseClone() as RvtFamilyType;
        }
	}
}
