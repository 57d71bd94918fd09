/*
 * Accepts a part when at least one connector has a dimension that compares less than or equal to
 * the given one by ShapeDimension's <= operator. The first such connector ends the scan.
 */
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class DimensionSmallerOrEqualSpecification : PartSpecification
    {
        private ShapeDimension m_dimension;

        public DimensionSmallerOrEqualSpecification(ShapeDimension dimension)
        {
            this.m_dimension = dimension;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            foreach (Connector connector in connectors)
            {
                if (connector.Dimension <= this.m_dimension)
                {
                    return true;
                }
            }
            // Reached when no connector qualifies, which includes a part with no connectors.
            return false;
        }
    }
}
