/*
 * Accepts a part when one of its connectors uses the first connection method and a different
 * connector uses the second. The methods are compared by their Code values, not by reference.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class ConnectionMethodPairSpecification : PartSpecification
    {
        private ConnectionMethod m_connectionMethod1;
        private ConnectionMethod m_connectionMethod2;

        public ConnectionMethodPairSpecification(ConnectionMethod connectionMethod1, ConnectionMethod connectionMethod2)
        {
            this.m_connectionMethod1 = connectionMethod1;
            this.m_connectionMethod2 = connectionMethod2;
        }

        /// <summary>
        /// A part with fewer than two connectors is rejected at once, because the pair needs two
        /// distinct connectors. The outer loop picks a candidate for the first method and the inner
        /// loop tries every other index; connectors without a method are skipped. If both methods
        /// share a code, two separate connectors must carry it.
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
                if (connectors[n1].ConnectionMethod != null)
                {
                    if (connectors[n1].ConnectionMethod.Code == this.m_connectionMethod1.Code)
                    {
                        for (int n2 = 0; n2 < connectors.Count; n2++)
                        {
                            if (n2 != n1)
                            {
                                if (connectors[n2].ConnectionMethod != null)
                                {
                                    if (connectors[n2].ConnectionMethod.Code == this.m_connectionMethod2.Code)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            } // for(n1)
            return false;
        }
    }
}
