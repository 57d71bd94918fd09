/*
 * Plain data record with an id, code, description and category name; the string fields start
 * empty. ToString gives the code, or an empty string when the code is null. CloneValues makes a
 * field-by-field copy that is independent, because every field is a string or an int.
 */
using System;
using System.ComponentModel;

namespace Obsatia.Technics.Catalog
{
    [Serializable()]
    [SmartAssembly.Attributes.DoNotObfuscateType()]
    [SmartAssembly.Attributes.DoNotPruneType()]
    public class RvtCategory 
    {
        private int id;

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Unique code that corresponds to a catalog item in the central database.
        /// </summary>
        public string Code
        {
            get { return this.m_code; }
            set { this.m_code = value; }
        }

        public override string ToString()
        {
            if (this.m_code == null)
                return "";

            return this.m_code;
        }

        /// <summary>
        /// description.
        /// </summary>
        public string Description
        {
            get { return this.m_description; }
            set { this.m_description = value; }
        }

        /// <summary>
        /// Category name.
        /// </summary>
        public string CategoryName
        {
            get { return this.m_categoryName; }
            set { this.m_categoryName = value; }
        }

        #region Clone
    
        public RvtCategory CloneValues()
        {
            return this.MemberwiseClone() as RvtCategory;
        }
        #endregion

        /// <summary>
        /// These fields are declared after the members that use them, but field initializers still
        /// run before any constructor body, so a new instance always starts with empty strings.
        /// </summary>
        private string m_code = "";
        private string m_description = "";
        private string m_categoryName = "";
    }
}
