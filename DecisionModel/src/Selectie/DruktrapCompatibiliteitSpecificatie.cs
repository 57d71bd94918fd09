/*
 * Adapts a DruktrapChecker into a part filter. The constructor writes the reference values DTAPP,
 * AANSL_APP and DIA_APP into the checker it receives. AppliesTo then fills the part-side fields
 * for each connector and calls IsCompatibel. The passed-in checker instance itself is modified.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    internal class DruktrapCompatibiliteitSpecificatie : PartSpecification
    {
        private DruktrapChecker m_druktrapChecker;

        public DruktrapCompatibiliteitSpecificatie(DruktrapChecker druktrapChecker, Obsatia.Technics.Catalog.PressureIncrement DTAPP, ConnectionMethod AANSL, ShapeDimension DIA)
        {
            this.m_druktrapChecker = druktrapChecker;
            this.m_druktrapChecker.DTAPP = DTAPP;
            this.m_druktrapChecker.AANSL_APP = AANSL;
            this.m_druktrapChecker.DIA_APP = DIA;
        }

        /// <summary>
        /// Reads and writes the checker's Testing flag directly.
        /// </summary>
        public bool Testing
        {
            get { return this.m_druktrapChecker.Testing; }
            set { this.m_druktrapChecker.Testing = value; }
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            // A part without a pressure increment, or with an empty or null code, passes without
            // consulting the checker. Otherwise the connectors are tried in turn and the first
            // compatible one accepts the part. If none is compatible, or there are no connectors,
            // the part is rejected.
            if (part.PressureIncrement == null)
            {
                return true;
            }
            if (part.PressureIncrement.Code == null || part.PressureIncrement.Code == "")
            {
                return true;
            }

            m_druktrapChecker.DTHS = part.PressureIncrement;
            foreach (Connector connector in part.Connectors)
            {
                m_druktrapChecker.AANSL_HS = connector.ConnectionMethod;
                m_druktrapChecker.DIA_HS = connector.Dimension;
                if (m_druktrapChecker.IsCompatibel())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
