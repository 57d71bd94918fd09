/*
 * Fills in the dimensions of a general part that has a connector with connection method
 * connectionMethod1 and another connector whose method's contra method has the code of
 * contraMethod2.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Toekenning
{
    public class Dimension1ConnectionMethod1Dimension2ContraMethod2Assignment : PartAssignment
    {
        #region Fields...

        ShapeDimension m_dimension1;
        ConnectionMethod m_connectionMethod1;
        ShapeDimension m_dimension2;
        ConnectionMethod m_contraMethod2;

        #endregion

        #region Constructor...

        public Dimension1ConnectionMethod1Dimension2ContraMethod2Assignment(ShapeDimension dimension1, ConnectionMethod connectionMethod1, ShapeDimension dimension2, ConnectionMethod contraMethod2)
        {
            m_dimension1 = dimension1;
            m_connectionMethod1 = connectionMethod1;
            m_dimension2 = dimension2;
            m_contraMethod2 = contraMethod2;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Parts without a general node implementation, or with fewer than two connectors, are left
        /// alone.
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
                        // Dimension1 is written only into an empty dimension, and before any
                        // partner is known, so a method1 connector without a partner still gets it
                        // and the search goes on to the next one.
                        if (connectors[index].Dimension.IsNull())
                            connectors[index].Dimension = m_dimension1;
                        for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
                        {
                            if (otherIndex != index)
                                if (connectors[otherIndex].ConnectionMethod != null)
                                    if (connectors[otherIndex].ConnectionMethod.HasContraMethod())
                                        if (connectors[otherIndex].ConnectionMethod.ContraMethod.Code == m_contraMethod2.Code)
                                        {
                                            // Dimension2 overwrites any existing value. For
                                            // connectors [A, B], with A on method1 and B carrying
                                            // the contra code, A gets dimension1 if empty, B gets
                                            // dimension2, and the method ends.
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
