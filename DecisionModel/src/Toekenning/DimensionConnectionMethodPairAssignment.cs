/*
 * Gives a general part dimension1 on an empty connector with connection method connectionMethod1,
 * and dimension2 on another empty connector that matches side 2. The constructor fixes the side-2
 * test. When connectionMethod2 has a contra method, side 2 is matched on that contra code;
 * otherwise it is matched on connectionMethod2's own code.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Toekenning
{
    public class DimensionConnectionMethodPairAssignment : PartAssignment
    {
        #region Fields...

        private ShapeDimension m_dimension1;
        private ConnectionMethod m_connectionMethod1;
        private ShapeDimension m_dimension2;
        private ConnectionMethod m_connectionMethod2;
        private ConnectionMethod m_contraMethod2;

        #endregion

        #region Constructor...

        public DimensionConnectionMethodPairAssignment(ShapeDimension dimension1, ConnectionMethod connectionMethod1, ShapeDimension dimension2, ConnectionMethod connectionMethod2)
        {
            m_dimension1 = dimension1;
            m_connectionMethod1 = connectionMethod1;
            m_dimension2 = dimension2;

            // Only one of the two fields is set, so AssignTo takes exactly one branch.
            m_contraMethod2 = connectionMethod2.ContraMethod; // mag null zijn.
            if (m_contraMethod2 != null)
                m_connectionMethod2 = null;
            else
                m_connectionMethod2 = connectionMethod2;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Dimension2 can be written even when dimension1 was not.
        /// </summary>
        public override void AssignTo(Part part)
        {
            // General Only...
            if (part.NodeImplementation == null)
                return;

            // General Only...
            if (part.NodeImplementation == null)
                return;
            // General Only...
            if (!part.NodeImplementation.General)
                return;

            IList<Connector> connectors = part.GetConnectors();
            if (connectors.Count < 2)
                return;
            // Declared outside the loop because the second loop needs the index where
            // dimension1went; if no empty method1 connector exists, it ends at connectors.Count
            // and every connector counts as other.
            int index = 0;
            for (; index < connectors.Count; index++)
            {
                if (connectors[index].ConnectionMethod != null)
                    if (connectors[index].ConnectionMethod.Code == m_connectionMethod1.Code)
                    {
                        // Both sides here fill only empty dimensions and never overwrite.
                        if (connectors[index].Dimension.IsNull())
                        {
                            connectors[index].Dimension = m_dimension1;
                            break;
                        }
                    }
            }
            // Example: empty connectors [A, B], both with method m, and connectionMethod2 m
            // without a contra method; A gets dimension1 at index 0, then B gets dimension2.
            for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
            {
                if (otherIndex != index)
                {
                    // Side 2 compares the connector's contra method code with the stored one.
                    if (m_contraMethod2 != null)
                    {
                        if (connectors[otherIndex].ConnectionMethod != null)
                            if (connectors[otherIndex].ConnectionMethod.ContraMethod != null)
                                if (connectors[otherIndex].ConnectionMethod.ContraMethod.Code == m_contraMethod2.Code)
                                {
                                    // A matching connector that already has a dimension is passed
                                    // over, and the search continues.
                                    if (connectors[otherIndex].Dimension.IsNull())
                                    {
                                        connectors[otherIndex].Dimension = m_dimension2;
                                        return;
                                    }
                                }
                    }
                    else if ((m_connectionMethod2 != null) && (connectors[otherIndex].ConnectionMethod != null))
                    {
                        if (connectors[otherIndex].ConnectionMethod.Code == m_connectionMethod2.Code)
                                if (connectors[otherIndex].Dimension.IsNull())
                                {
                                    connectors[otherIndex].Dimension = m_dimension2;
                                    return;
                                }
                    }
                }
            }
        }

        #endregion
    }
}
