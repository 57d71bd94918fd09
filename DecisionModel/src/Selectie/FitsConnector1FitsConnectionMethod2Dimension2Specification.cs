/*
 * Selects parts with a connector that fits connector1 and another connector whose connection
 * method fits connectionMethod2 and whose dimension meets dimension2, either exactly or, when the
 * flags allow, from above or below.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Selectie
{
    public class FitsConnector1FitsConnectionMethod2Dimension2Specification : PartSpecification
    {
        #region Fields...

        private Connector m_connector1;
        private ConnectionMethod m_connectionMethod2;
        private ShapeDimension m_dimension2;
        private bool m_includeBigger;
        private bool m_includeSmaller;

        #endregion

        #region Constructor...

        public FitsConnector1FitsConnectionMethod2Dimension2Specification(Connector connector1, ConnectionMethod connectionMethod2, ShapeDimension dimension2, bool includeBigger, bool includeSmaller)
        {
            m_connector1 = connector1;
            m_connectionMethod2 = connectionMethod2;
            m_dimension2 = dimension2;
            m_includeBigger = includeBigger;
            m_includeSmaller = includeSmaller;
        }

        #endregion

        #region Methods...

        public override bool AppliesTo(Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            if (connectors.Count < 2)
                return false;
            for (int index = 0; index < connectors.Count; index++)
                if (connectors[index].Fits(m_connector1))
                    for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
                    {
                        // A connector that fails the test does not end the search; the loops go on
                        // through the other pairs until one passes.
                        if (otherIndex != index)
                            if (connectors[otherIndex].ConnectionMethod != null)
                                if (connectors[otherIndex].ConnectionMethod.Fits(m_connectionMethod2))
                                {
                                    // An equal dimension is always accepted, whatever the flags.
                                    if (connectors[otherIndex].Dimension == m_dimension2)
                                        return true;
                                    // With dimension2 at 50 and the other connector at 63, the
                                    // part passes only when includeBigger is set; at 40 it needs
                                    // includeSmaller; with both flags false, only an equal
                                    // dimension passes.
                                    if (m_includeBigger && (connectors[otherIndex].Dimension >= m_dimension2))
                                        return true;
                                    if (m_includeSmaller && (connectors[otherIndex].Dimension <= m_dimension2))
                                        return true;
                                }
                    }
            return false;
        }

        #endregion
    }
}
