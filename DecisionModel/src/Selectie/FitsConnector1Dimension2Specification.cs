/*
 * Accepts a part with one connector that Fits the reference connector and a different connector
 * whose dimension equals the second dimension. When the matching flag is set, that dimension may
 * instead lie at or above it, or at or below it. The second connector's connection method is not
 * examined.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class FitsConnector1Dimension2Specification : PartSpecification
    {
        private Connector m_connector1;
        private ShapeDimension m_dimension2;
        private bool m_includeBigger;
        private bool m_includeSmaller;

        public FitsConnector1Dimension2Specification(Connector connector1, ShapeDimension dimension2, bool includeBigger, bool includeSmaller)
        {
            this.m_connector1 = connector1;
            this.m_dimension2 = dimension2;
            this.m_includeBigger = includeBigger;
            this.m_includeSmaller = includeSmaller;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();

            // A part with fewer than two connectors fails. Because n2 skips n1, the connector that
            // fits the reference cannot also be the dimension match. With both flags off and
            // dimension2 equal to the fitting connector's own dimension, a second connector of
            // that dimension is still required.
            if (connectors.Count < 2)
            {
                return false;
            }

            for (int n1 = 0; n1 < connectors.Count; n1++)
            {
                if (connectors[n1].Fits(this.m_connector1))
                {
                    for (int n2 = 0; n2 < connectors.Count; n2++)
                    {
                        if (n2 != n1)
                        {
                            if (connectors[n2].Dimension == m_dimension2)
                            {
                                return true;
                            }
                            if (m_includeBigger && connectors[n2].Dimension >= m_dimension2)
                            {
                                return true;
                            }
                            if (m_includeSmaller && connectors[n2].Dimension <= m_dimension2)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
