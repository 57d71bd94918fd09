/*
 * Accepts a part with a connector of the first dimension and a different connector that uses the
 * second connection method by code. That second connector's dimension must equal the second
 * dimension, or, when the matching flag is enabled, lie at or above it, or at or below it. The
 * first connector's method is not checked.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class Dimension1ConnectionMethod2Dimension2Specification : PartSpecification
    {
        private ShapeDimension m_dimension1;
        private ConnectionMethod m_connectionMethod2;
        private ShapeDimension m_dimension2;
        /// <summary>
        /// When set, a second connector whose dimension compares &gt;= m_dimension2 also matches.
        /// </summary>
        private bool m_includeBigger;
        /// <summary>
        /// When set, a second connector whose dimension compares &lt;= m_dimension2 also matches.
        /// </summary>
        private bool m_includeSmaller;

        /// <summary>
        /// This is the exact-dimension form: both widening flags are off, so only an equal second
        /// dimension matches.
        /// </summary>
        public Dimension1ConnectionMethod2Dimension2Specification(ShapeDimension dimension1, ConnectionMethod connectionMethod2, ShapeDimension dimension2)
        {
            this.m_dimension1 = dimension1;
            this.m_connectionMethod2 = connectionMethod2;
            this.m_dimension2 = dimension2;
            this.m_includeBigger = false;
            this.m_includeSmaller = false;
        }

        public Dimension1ConnectionMethod2Dimension2Specification(ShapeDimension dimension1, ConnectionMethod connectionMethod2, ShapeDimension dimension2, bool includeBigger, bool includeSmaller)
        {
            m_dimension1 = dimension1;
            m_connectionMethod2 = connectionMethod2;
            m_dimension2 = dimension2;
            m_includeBigger = includeBigger;
            m_includeSmaller = includeSmaller;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();

            if (connectors.Count < 2)
            {
                return false;
            }

            // Example: take dimension2 = D with includeBigger on. A part whose first connector has
            // dimension1 and whose other connector uses the method at a dimension above D passes
            // the >= test. With both flags off the same part fails. The tests run in the order
            // equal, bigger, smaller.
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
                                if (connectors[n2].ConnectionMethod.Code == this.m_connectionMethod2.Code)
                                {
                                    if (connectors[n2].Dimension == this.m_dimension2)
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
