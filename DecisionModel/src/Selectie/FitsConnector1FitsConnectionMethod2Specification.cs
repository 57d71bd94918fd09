/*
 * Selects parts with a connector that fits connector1 and another connector whose connection
 * method fits connectionMethod2; unlike the code-based variant, methods are matched with Fits.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Selectie
{
    public class FitsConnector1FitsConnectionMethod2Specification : PartSpecification
    {
        #region Fields...

        private Connector m_connector1;
        private ConnectionMethod m_connectionMethod2;

        #endregion

        #region Constructor...

        public FitsConnector1FitsConnectionMethod2Specification(Connector connector1, ConnectionMethod connectionMethod2)
        {
            m_connector1 = connector1;
            m_connectionMethod2 = connectionMethod2;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Any pair of distinct indexes can pass, and the first fitting pair ends the search with
        /// true; parts with fewer than two connectors are rejected at once.
        /// </summary>
        public override bool AppliesTo(Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            if (connectors.Count < 2)
                return false;
            for (int index = 0; index < connectors.Count; index++)
                if (connectors[index].Fits(m_connector1))
                    for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
                    {
                        // The same connector cannot serve both roles.
                        if (otherIndex != index)
                            if (connectors[otherIndex].ConnectionMethod != null)
                                if (connectors[otherIndex].ConnectionMethod.Fits(m_connectionMethod2))
                                    return true;
                    }
            return false;
        }

        #endregion
    }
}
