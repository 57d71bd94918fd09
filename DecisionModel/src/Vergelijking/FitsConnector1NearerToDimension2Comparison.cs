/*
 * Prefers the part whose connector opposite the one fitting connector1 is nearer in size to
 * dimension2.
 */
using System;
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Vergelijking
{
    public class FitsConnector1NearerToDimension2Comparison : PartComparison
    {
        #region Fields...

        private Connector m_connector1;
        private ShapeDimension m_dimension2;

        #endregion

        #region Constructor...

        public FitsConnector1NearerToDimension2Comparison(Connector connector1, ShapeDimension dimension2)
        {
            m_connector1 = connector1;
            m_dimension2 = dimension2;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// A part without such a connector is never preferred, and any part with one beats another
        /// part without one; equal distances return false, so ties keep the other. Example:
        /// dimension2 size 50, part at 63 (13 off) and other at 40 (10 off) gives false.
        /// </summary>
        public override bool PartIsPreferredToOther(Part part, Part other)
        {
            Connector partConnector = GetConnector(part);
            if (partConnector == null)
                return false;

            Connector otherConnector = GetConnector(other);
            if (otherConnector == null)
                return true;

            double partDifference = GetDifference(partConnector);
            double otherDifference = GetDifference(otherConnector);

            return partDifference < otherDifference;
        }

        private double GetDifference(Connector partConnector)
        {
            return Math.Abs(partConnector.Dimension.GetSize() - m_dimension2.GetSize());
        }

        /// <summary>
        /// Takes the first connector fitting connector1 and returns the lowest other index: with
        /// two connectors, connector 1 is returned if connector 0 fits, otherwise connector 0 if
        /// connector 1 fits.
        /// </summary>
        private Connector GetConnector(Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            if (connectors.Count < 2)
                return null;

            for (int index = 0; index < connectors.Count; index++)
            {
                if (connectors[index].Fits(m_connector1))
                {
                    for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
                    {
                        if (otherIndex != index)
                            return connectors[otherIndex];
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
