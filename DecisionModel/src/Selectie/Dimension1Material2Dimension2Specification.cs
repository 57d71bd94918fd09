/*
 * Accepts a part with a connector of the first dimension and a different connector whose
 * connection method FitsOnMaterial the given pipe material. That second connector's dimension must
 * equal the second dimension, or lie at or above it, or at or below it, when the matching flag is
 * set.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class Dimension1Material2Dimension2Specification : PartSpecification
    {
        private ShapeDimension m_dimension1;
        private PipeMaterial m_pipeMaterial2;
        private ShapeDimension m_dimension2;
        /// <summary>
        /// Widens the second-dimension test to dimensions that compare &gt;= m_dimension2.
        /// </summary>
        private bool m_includeBigger;
        /// <summary>
        /// Widens the second-dimension test to dimensions that compare &lt;= m_dimension2.
        /// </summary>
        private bool m_includeSmaller;

        public Dimension1Material2Dimension2Specification(ShapeDimension dimension1, PipeMaterial pipeMaterial2, ShapeDimension dimension2, bool includeBigger, bool includeSmaller)
        {
            this.m_dimension1 = dimension1;
            this.m_pipeMaterial2 = pipeMaterial2;
            this.m_dimension2 = dimension2;
            this.m_includeBigger = includeBigger;
            this.m_includeSmaller = includeSmaller;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();

            if (connectors.Count < 2)
            {
                return false;
            }

            for (int n1 = 0; n1 < connectors.Count; n1++)
            {
                if (connectors[n1].Dimension == this.m_dimension1)
                {
                    for (int n2 = 0; n2 < connectors.Count; n2++)
                    {
                        if (n2 != n1)
                        {
                            if (connectors[n2].ConnectionMethod != null)
                            {
                                // Material is judged through the connector's connection method, so
                                // a connector without a method is skipped before this call. The
                                // first connector's method is never examined. The dimension tests
                                // then run in the order equal, bigger, smaller, and the first true
                                // one returns.
                                if (connectors[n2].ConnectionMethod.FitsOnMaterial(this.m_pipeMaterial2))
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
                }
            }

            return false;
        }
    }
}
