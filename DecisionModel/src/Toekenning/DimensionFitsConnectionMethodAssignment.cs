/*
 * Gives the given dimension to every empty connector of a general part whose connection method
 * fits the given method.
 */
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Toekenning
{
    public class DimensionFitsConnectionMethodAssignment : PartAssignment
    {
        #region Fields...

        /// <summary>
        /// De maat die moet worden toegekend.
        /// </summary>
        private ShapeDimension m_dimension;

        /// <summary>
        /// De aansluitmethode waarop de toegewezen maat past.
        /// </summary>
        private ConnectionMethod m_connectionMethod;

        #endregion

        #region Constructor...

        public DimensionFitsConnectionMethodAssignment(ShapeDimension dimension, ConnectionMethod connectionMethod)
        {
            m_dimension = dimension;
            m_connectionMethod = connectionMethod;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Unlike the paired assignments, it needs no minimum connector count, handles all matching
        /// connectors rather than only the first, and leaves dimensions already set untouched; a
        /// part with two empty fitting connectors gets the dimension on both.
        /// </summary>
        public override void AssignTo(Part part)
        {
            if (!part.NodeImplementation.General)
                return;

            IList<Connector> connectors = part.GetConnectors();

            for (int index = 0; index < connectors.Count; index++)
            {
                // Connectors without a connection method are skipped.
                if (connectors[index].ConnectionMethod != null)
                    if (connectors[index].ConnectionMethod.Fits(m_connectionMethod))
                    {
                        if (connectors[index].Dimension.IsNull())
                            connectors[index].Dimension = m_dimension;
                    }
            }
        }

        #endregion
    }
}
