/*
 * Accepts a part that has one connector with the first dimension and a different connector with
 * the second dimension. Connection methods are not considered.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class DimensionPairSpecification : PartSpecification
    {
        private ShapeDimension m_dimension1;
        private ShapeDimension m_dimension2;

        public DimensionPairSpecification(ShapeDimension dimension1, ShapeDimension dimension2)
        {
            this.m_dimension1 = dimension1;
            this.m_dimension2 = dimension2;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();

            if (connectors.Count < 2)
            {
                return false;
            }

            // The n2 != n1 test stops one connector from matching both sides. When both dimensions
            // are equal, the part therefore needs two connectors of that dimension. A part with
            // fewer than two connectors fails before the loops start.
            for (int n1 = 0; n1 < connectors.Count; n1++)
            {
                if (connectors[n1].Dimension == this.m_dimension1)
                {
                    for (int n2 = 0; n2 < connectors.Count; n2++)
                    {
                        if (n2 != n1)
                        {
                            if (connectors[n2].Dimension == this.m_dimension2)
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
