/*
 * Selects parts that have a connector which fits connector1 and another connector whose connection
 * method has the code of connectionMethod2.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Selectie
{
    public class FitsConnector1ConnectionMethod2Specification : PartSpecification
    {
        #region Fields...

        private Connector m_connector1;
        private ConnectionMethod m_connectionMethod2;

        #endregion

        #region Constructor...

        public FitsConnector1ConnectionMethod2Specification(Connector connector1, ConnectionMethod connectionMethod2)
        {
            m_connector1 = connector1;
            m_connectionMethod2 = connectionMethod2;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Tries every connector that fits connector1 against every other index. For example, with
        /// connectors A and B, A fitting and B having the code gives true, while A alone passing
        /// both tests gives false because the same index is skipped.
        /// </summary>
        public override bool AppliesTo(Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            // Fewer than two connectors can never offer two distinct ones.
            if (connectors.Count < 2)
                return false;
            for (int index = 0; index < connectors.Count; index++)
                if (connectors[index].Fits(m_connector1))
                    for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
                    {
                        if (otherIndex != index)
                            if (connectors[otherIndex].ConnectionMethod != null)
                                if (connectors[otherIndex].ConnectionMethod.Code == m_connectionMethod2.Code)
                                    return true;
                    }
            return false;
        }

        #endregion
    }
}
