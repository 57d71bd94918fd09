/*
 * Gives dimension2 to the connector opposite the one that fits connector1 on a general part.
 */
using System.Collections.Generic;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Toekenning
{
    public class FitsConnector1Dimension2Assignment : PartAssignment
    {
        #region Fields...

        private Connector m_connector1;
        private ShapeDimension m_dimension2;

        #endregion

        #region Constructor...

        public FitsConnector1Dimension2Assignment(Connector connector1, ShapeDimension dimension2)
        {
            m_connector1 = connector1;
            m_dimension2 = dimension2;
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Only the first connector that has a method and fits connector1 is used, and only the
        /// lowest other index is considered: with [A, B, C] and B fitting, A is the candidate and C
        /// never is.
        /// </summary>
        public override void AssignTo(Part part)
        {
            if (part.NodeImplementation.General == false)
                return;

            IList<Connector> connectors = part.GetConnectors();

            for (int index = 0; index < connectors.Count; index++)
            {
                if (connectors[index].ConnectionMethod != null)
                {
                    if (connectors[index].Fits(m_connector1))
                    {
                        for (int otherIndex = 0; otherIndex < connectors.Count; otherIndex++)
                        {
                            if (otherIndex != index)
                            {
                                if (connectors[otherIndex].Dimension.IsNull())
                                    connectors[otherIndex].Dimension = m_dimension2;
                                // Returns whether or not that candidate was empty, so an already
                                // set dimension blocks the assignment.
                                return;
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
