/*
 * Holds the data of one family record: text fields, flags, references to related objects, four
 * numeric ids and an optional collection of family types. String members start empty, references
 * start null and ids start at 0. CloneValues produces a copy that owns its own family types but
 * shares the other referenced objects with the original. Subclasses can widen that copy through
 * CloneReferenceMembers.
 */
namespace Obsatia.Technics.Catalog
{
    using System;
    using System.Windows.Forms;
    using SmartAssembly.Attributes;

    [Serializable]
    [DoNotObfuscateType]
    [DoNotPruneType]
    public class RvtFamily
    {
        /// <summary>
        /// Property names for data binding.
        /// </summary>
        public static class FieldNameList
        {
            /// <summary>
            /// Each value must stay equal to the name of the property it stands for, or a binding
            /// that uses it will not find the property.
            /// </summary>
            public const string Code = "Code";
            public const string Description = "Description";
        }

        private int id;
        private string m_code = string.Empty;
        private string m_searchKey = string.Empty;
        private string m_description = string.Empty;
        private string m_familyName = string.Empty;
        private string m_version = string.Empty;
        private string m_PDF = string.Empty;
        private string m_path = string.Empty;
        private string m_image = string.Empty;
        private bool m_symbol = false;
        private string m_txtFile = string.Empty;
        private bool m_isUserContent = false;
        private Manufacturer m_manufacturer = null;
        private RvtHostType m_hostType = null;
        private RvtCategory m_category = null;
        private SubType m_subType = null;
        /// <summary>
        /// Plain ids stored next to the referenced objects. Nothing in this class keeps them in
        /// step with Manufacturer, Category or the other references.
        /// </summary>
        private int m_c106_ID = 0;
        private int m_c105_ID = 0;
        private int m_c004_ID = 0;
        private int m_c024_ID = 0;
        /// <summary>
        /// Null means no family types were assigned; a clone of a family with null here also has
        /// null.
        /// </summary>
        private RvtFamilyTypeCollection m_familyTypes = null;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public override string ToString()
        {

            // A null code, which is possible only after null is assigned to Code, gives an empty
            // string instead of null.
            if (m_code == null) return string.Empty;
            return m_code;
        }

        public string SearchKey
        {
            get { return m_searchKey; }
            set { m_searchKey = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string FamilyName
        {
            get { return m_familyName; }
            set { m_familyName = value; }
        }

        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public string PDF
        {
            get { return m_PDF; }
            set { m_PDF = value; }
        }

        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        public string Image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public bool Symbol
        {
            get { return m_symbol; }
            set { m_symbol = value; }
        }

        public string TxtFile
        {
            get { return m_txtFile; }
            set { m_txtFile = value; }
        }

        public bool IsUserContent
        {
            get { return m_isUserContent; }
            set { m_isUserContent = value; }
        }

        public Manufacturer Manufacturer
        {
            get { return m_manufacturer; }
            set { m_manufacturer = value; }
        }

        public RvtHostType HostType
        {
            get { return m_hostType; }
            set { m_hostType = value; }
        }

        public RvtCategory Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        public SubType SubType
        {
            get { return m_subType; }
            set { m_subType = value; }
        }

        public int C106_ID
        {
            get { return m_c106_ID; }
            set { m_c106_ID = value; }
        }

        public int C105_ID
        {
            get { return m_c105_ID; }
            set { m_c105_ID = value; }
        }

        public int C004_ID
        {
            get { return m_c004_ID; }
            set { m_c004_ID = value; }
        }

        public int C024_ID
        {
            get { return m_c024_ID; }
            set { m_c024_ID = value; }
        }

        public RvtFamilyTypeCollection FamilyTypes
        {
            get { return m_familyTypes; }
            set { m_familyTypes = value; }
        }

        public RvtFamily CloneValues()
        {
            // MemberwiseClone copies every field, so the copy first shares all reference members,
            // the family type collection included, until CloneReferenceMembers replaces that
            // collection.
            RvtFamily newRvtFamily = this.MemberwiseClone() as RvtFamily;
            CloneReferenceMembers(newRvtFamily);
            return newRvtFamily;
        }

        /// <summary>
        /// Gives the copy a new collection that holds a CloneValues copy of each non-null family
        /// type. Null entries are dropped, so [a, null, b] becomes the two-item collection [a',
        /// b']. Manufacturer, HostType, Category and SubType are not touched and stay shared with
        /// the original. Overrides can copy further members.
        /// </summary>
        protected virtual void CloneReferenceMembers(RvtFamily newRvtFamily)
        {
            if (this.FamilyTypes != null)
            {
                newRvtFamily.m_familyTypes = new RvtFamilyTypeCollection();
                foreach (RvtFamilyType famType in this.FamilyTypes)
                {
                    if (famType != null)
                        newRvtFamily.m_familyTypes.Add(famType.CloneValues());
                }
            }
        }

    }

}
