/*
 * Accepts a part with one connector using the first connection method at the first dimension and
 * another connector at the second dimension that matches the second method. The constructor
 * decides how the second method is matched. If that method has a counter method, a connector
 * matches when its own method's counter method has the same code; otherwise its method's code must
 * equal the second method's code. After construction exactly one of m_connectionMethod2 and
 * m_contraMethod2 is non-null.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class DimensionConnectionMethodPairSpecification : PartSpecification
    {
        private ShapeDimension m_dimension1;
        private ConnectionMethod m_connectionMethod1;
        private ShapeDimension m_dimension2;
        /// <summary>
        /// Set only when the second method has no counter method; otherwise it stays null.
        /// </summary>
        private ConnectionMethod m_connectionMethod2;
        /// <summary>
        /// Holds the second method's counter method, or null when there is none, and selects which
        /// branch AppliesTo follows.
        /// </summary>
        private ConnectionMethod m_contraMethod2;

        public DimensionConnectionMethodPairSpecification(ShapeDimension dimension1, ConnectionMethod connectionMethod1, ShapeDimension dimension2, ConnectionMethod connectionMethod2)
        {
            this.m_dimension1 = dimension1;
            this.m_connectionMethod1 = connectionMethod1;
            this.m_dimension2 = dimension2;
            // connectionMethod2 must not be null, since its ContraMethod is read here.
            this.m_contraMethod2 = connectionMethod2.ContraMethod;
            if (this.m_contraMethod2 == null)
            {
                this.m_connectionMethod2 = connectionMethod2;
            }
            else
            {
                this.m_connectionMethod2 = null;
            }
        }

        /// <summary>
        /// A part with fewer than two connectors fails. For each connector n1 that matches method
        /// one by code and then dimension one, every other connector n2 is tested by the
        /// second-side rule the constructor chose. The first match returns true. Example: if the
        /// second method has counter method C, a connector n2 at dimension2 whose own method's
        /// counter method has C's code matches, even when n2's own method code differs from the
        /// second method's.
        /// </summary>
        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();

            if (connectors.Count < 2)
            {
                return false;
            }

            for (int n1 = 0; n1 < connectors.Count; n1++)
            {
                Connector connector1 = connectors[n1];
                if (connector1.ConnectionMethod != null)
                {
                    if (connector1.ConnectionMethod.Code == m_connectionMethod1.Code)
                    {
                        if (connector1.Dimension == m_dimension1)
                        {
                            for (int n2 = 0; n2 < connectors.Count; n2++)
                            {
                                if (n2 != n1)
                                {
                                    Connector connector2 = connectors[n2];
                                    if (m_contraMethod2 != null)
                                    {
                                        if (connector2.ConnectionMethod != null)
                                        {
                                            if (connector2.ConnectionMethod.ContraMethod != null)
                                            {
                                                if (connector2.ConnectionMethod.ContraMethod.Code == m_contraMethod2.Code)
                                                {
                                                    if (connector2.Dimension == m_dimension2)
                                                    {
                                                        return true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (m_connectionMethod2 != null)
                                        {
                                            if (connector2.ConnectionMethod != null)
                                            {
                                                if (connector2.ConnectionMethod.Code == m_connectionMethod2.Code)
                                                {
                                                    if (connector2.Dimension == m_dimension2)
                                                    {
                                                        return true;
                                                    }
                                                }
                                            }
                                        }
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
