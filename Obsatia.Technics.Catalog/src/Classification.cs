/*
 * Holds one classification record as plain settable properties with no logic of its own. Numbers
 * start at 0, strings start empty and references start null, and the implicit parameterless
 * constructor is what serialization uses.
 */
using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class Classification
    {
        private int m_id = 0;
        private string m_code = "";
        private string m_description = "";
        private int m_parentID = 0;
        private string m_directory = "";
        /// <summary>
        /// These reference fields stay null until assigned, so callers must check them before use.
        /// </summary>
        private SubType m_subType = null;
        private NodeImplementation m_nodeImplementation = null;
        private NlSfb m_NLSFB = null;
        private string m_ApplicationCode = "";

        public int Id { get { return m_id; } set { m_id = value; } }

        public string Code { get { return m_code; } set { m_code = value; } }

        /// <summary>
        /// Returns Code, or an empty string instead of null when Code was set to null.
        /// </summary>
        public override string ToString()
        {
            if (m_code == null)
                return "";

            return m_code;
        }

        public string Description { get { return m_description; } set { m_description = value; } }

        public int ParentID { get { return m_parentID; } set { m_parentID = value; } }

        public string Directory { get { return m_directory; } set { m_directory = value; } }

        public SubType SubType { get { return m_subType; } set { m_subType = value; } }

        public NodeImplementation NodeImplementation { get { return m_nodeImplementation; } set { m_nodeImplementation = value; } }
        
        public NlSfb NLSFB { get { return m_NLSFB; } set { m_NLSFB = value; } }

        public string ApplicationCode { get { return m_ApplicationCode; } set { m_ApplicationCode = value; } }
    }
}
