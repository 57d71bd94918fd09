/*
 * Compares outer diameters when both dimensions are round. A part passes when a connector that
 * Fits the reference connector has the reference's outer diameter and a different connector has
 * the second dimension's outer diameter.
 */
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class FitsOuterDiameterSpecification : PartSpecification
    {
        private Connector m_connector;
        private ShapeDimension m_dimension2;

        public FitsOuterDiameterSpecification(Connector connector, ShapeDimension dimension2)
        {
            this.m_connector = connector;
            this.m_dimension2 = dimension2;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            // If either the reference connector's dimension or the second dimension is not round,
            // the check does not apply and every part passes.
            if (!m_connector.Dimension.IsRound())
            {
                return true;
            }
            if (!m_dimension2.IsRound())
            {
                return true;
            }
            double d1 = m_connector.OuterDiameter;
            double d2 = m_dimension2.OuterDiameter;

            IList<Connector> connectors = part.GetConnectors();
            for (int n1 = 0; n1 < connectors.Count; n1++)
            {
                Connector connector1 = connectors[n1];
                // The diameters are compared with exact double equality, so only identical values
                // match. No minimum connector count is checked; a part with fewer than two
                // connectors simply finds no pair.
                if (connector1.Fits(m_connector) && connector1.OuterDiameter == d1)
                {
                    for (int n2 = 0; n2 < connectors.Count; n2++)
                    {
                        if (n2 != n1)
                        {
                            Connector connector2 = connectors[n2];
                            if (connector2.OuterDiameter == d2)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
