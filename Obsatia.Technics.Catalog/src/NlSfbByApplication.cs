/*
 * Plain data holder that ties one NlSfb code to the discipline, vakgebied and application code
 * read from the same database row; it has no logic beyond its properties.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Catalog.Preferences.Serialization;
using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Summary description for NlSfbByApplication
    /// </summary>
    public class NlSfbByApplication
    {
        private int m_id;
        private NlSfb m_nlsfb;
        private Obsatia.Technics.Catalog.Preferences.Discipline m_discipline;
        private VakGebied m_vakGebied;
        private Obsatia.Technics.Catalog.Preferences.ApplicationCode m_applicationCode;

        /// <summary>
        /// Also the key in NlsfbByApplicationCollection, so it must be unique within one
        /// collection; NlSfbController sets it to the C109_ID pairing row id, or to the NlSfb id in
        /// its discipline and vakgebied lists.
        /// </summary>
        public int Id {
            get { return m_id; }
            set { m_id = value; }
        }

        public NlSfb Nlsfb {
            get { return m_nlsfb; }
            set { m_nlsfb = value; }
        }

        public Obsatia.Technics.Catalog.Preferences.Discipline Discipline {
            get { return m_discipline; }
            set { m_discipline = value; }
        }

        public VakGebied VakGebied {
            get { return m_vakGebied; }
            set { m_vakGebied = value; }
        }

        /// <summary>
        /// Left unset by the discipline and vakgebied lists in NlSfbController, which never assign
        /// it; only the pairing lookups fill it.
        /// </summary>
        public Obsatia.Technics.Catalog.Preferences.ApplicationCode ApplicationCode {
            get { return m_applicationCode; }
            set { m_applicationCode = value; }
        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public NlSfbByApplication() {

        }

    }
}
