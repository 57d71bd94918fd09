/*
 * Fills in the dimensions of a general part that has a connector with connection method
 * connectionMethod1 and another connector whose method fits connectionMethod2.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Toekenning
{
    public class Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Assignment : PartAssignment
    {
        #region Fields...

        ShapeDimension m_dimension1;
        ConnectionMethod m_connectionMethod1;
        ShapeDimension m_dimension2;
        ConnectionMethod m_connectionMethod2;

        #endregion

        #region Constructor...

        public Dimension1ConnectionMethod1Dimension2FitsConnectionMethod2Assignment(ShapeDimension dimension1, ConnectionMethod connectionMethod1, ShapeDimension dimension2, ConnectionMethod connectionMethod2)
        {
            m_dimension1 = dimension1;
            m_connectionMethod1 = connectionMethod1;
            m_dimension2 = dimension2;
            m_connectionMethod2 = connectionMethod2;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Skips parts without a general node implementation or with fewer than two connectors;
        /// side 1 is matched by method code, side 2 with Fits.
        /// </summary>
        public override void AssignTo(Part part)
        {
            if (part.NodeImplementation == null)
                return;
            if (!part.NodeImplementation.General)
                return;

            IList<Connector> connectors = part.GetConnectors();
            if (connectors.Count < 2)
                return;
            for (int index = 0; index < connectors.Count; index++)
            {
                if (connectors[index].ConnectionMethod != null)
                    if (connectors[index].ConnectionMethod.Code == m_connectionMethod1.Code)
                    {
                        // Set only when empty and before a partner is found, so every method1
                        // connector visited gets dimension1 until one of them has a partner.
                        if (connectors[index].Dimension.IsNull())
                            connectors[index].Dimension = m_dimension1;
                        for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
                        {
                            if (otherIndex != index)
                                if (connectors[otherIndex].ConnectionMethod != null)
                                    if (connectors[otherIndex].ConnectionMethod.Fits(m_connectionMethod2))
                                    {
                                        // Overwrites whatever dimension the partner had, then
                                        // stops: connectors [A, B, C], with A on method1 and both
                                        // B and C fitting, give B dimension2 and leave C
                                        // untouched.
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
