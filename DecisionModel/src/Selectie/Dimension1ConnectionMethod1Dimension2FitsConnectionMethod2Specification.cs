/*
 * Accepts a part with two different connectors. The first has the first dimension and uses the
 * first connection method by code. The second has the second dimension, and its connection method
 * must Fits the second method. Unlike the pair checks that compare codes, the second side is
 * judged by Fits.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification : PartSpecification
    {
        private ShapeDimension m_dimension1;
        private ConnectionMethod m_connectionMethod1;
        private ShapeDimension m_dimension2;
        private ConnectionMethod m_connectionMethod2;

        public Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Specification(ShapeDimension dimension1, ConnectionMethod connectionMethod1, ShapeDimension dimension2, ConnectionMethod connectionMethod2)
        {
            this.m_dimension1 = dimension1;
            this.m_connectionMethod1 = connectionMethod1;
            this.m_dimension2 = dimension2;
            this.m_connectionMethod2 = connectionMethod2;
        }

        /// <summary>
        /// A part with fewer than two connectors fails at once. Each index that matches dimension
        /// one and method one is paired with every other index. The first pair whose second
        /// connector passes both the dimension test and the Fits test returns true. Connectors
        /// without a method are skipped on both sides before any member of the method is read.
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
                                            // The part's connector method is the receiver and the
                                            // requested method is the argument.
                                            if (connectors[n2].ConnectionMethod.Fits(this.m_connectionMethod2))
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

            return false;
        }
    }
}
