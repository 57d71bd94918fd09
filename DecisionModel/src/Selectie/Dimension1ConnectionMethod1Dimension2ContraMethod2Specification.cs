/*
 * Accepts a part with two different connectors. The first must have the first dimension and the
 * first connection method. The second must have the second dimension, and its connection method's
 * counter method must have the given code. Dimensions are compared with ShapeDimension's ==
 * operator and methods by Code.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class Dimension1ConnectionMethod1Dimension2ContraMethod2Specification : PartSpecification
    {
        private ShapeDimension m_dimension1;
        private ConnectionMethod m_connectionMethod1;
        private ShapeDimension m_dimension2;
        private ConnectionMethod m_contraMethod2;

        public Dimension1ConnectionMethod1Dimension2ContraMethod2Specification(ShapeDimension dimension1, ConnectionMethod connectionMethod1, ShapeDimension dimension2, ConnectionMethod contraMethod2)
        {
            this.m_dimension1 = dimension1;
            this.m_connectionMethod1 = connectionMethod1;
            this.m_dimension2 = dimension2;
            this.m_contraMethod2 = contraMethod2;
        }

        /// <summary>
        /// The nested loops search ordered pairs of distinct connectors. Index n1 must match
        /// dimension one and method one, and any other index n2 must match dimension two and the
        /// counter-method code. The search returns on the first hit, so at worst it costs the
        /// square of the connector count.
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
                if (connectors[n1].Dimension == this.m_dimension1)
                {
                    if (connectors[n1].ConnectionMethod != null)
                    {
                        if (connectors[n1].ConnectionMethod.Code == this.m_connectionMethod1.Code)
                        {
                            for (int n2 = 0; n2 < connectors.Count; n2++)
                            {
                                if (n2 != n1)
                                {
                                    if (connectors[n2].Dimension == this.m_dimension2)
                                    {
                                        if (connectors[n2].ConnectionMethod != null)
                                        {
                                            // HasContraMethod is checked first so that
                                            // ContraMethod is only read when the method reports
                                            // one. A connector whose method has no counter method
                                            // can never be the second side.
                                            if (connectors[n2].ConnectionMethod.HasContraMethod())
                                            {
                                                if (connectors[n2].ConnectionMethod.ContraMethod.Code == this.m_contraMethod2.Code)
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

            return false;
        }
    }
}
