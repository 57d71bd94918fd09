/*
 * Catalog flange type identified by Code, with an id, a description and an optional SubType.
 * CloneValues copies it field by field and then replaces the copy's SubType with the result of
 * SubType.CloneValues.
 */
using System;
using System.ComponentModel;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class FlangeType
    {
        #region Attributes

        private int m_id;
        private string m_code = "";
        private string m_description = "";

        private SubType m_subType;

        #endregion

        #region Public properties

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public override string ToString()
        {
            // A null code shows as an empty string.
            if (m_code == null) return "";
            return m_code;
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public SubType SubType
        {
            get { return m_subType; }
            set { m_subType = value; }
        }

        #endregion

        public virtual FlangeType CloneValues()
        {
            FlangeType flangeType = this.MemberwiseClone() as FlangeType;
            // Without a SubType, the copy simply keeps null.
            if (m_subType != null)
            {
                flangeType.SubType = m_subType.CloneValues();
            }
            return flangeType;
        }
    }
}
