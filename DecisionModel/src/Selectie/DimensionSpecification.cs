/*
 * Accepts a part when any of its connectors has a dimension equal to the given one under
 * ShapeDimension's == operator. The other connectors may have any dimension.
 */
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class DimensionSpecification : PartSpecification
    {
        private ShapeDimension m_dimension;

        public DimensionSpecification(ShapeDimension dimension)
        {
            this.m_dimension = dimension;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            foreach (Connector connector in connectors)
            {
                if (connector.Dimension == this.m_dimension)
                {
                    return true;
                }
            }
            // Reached when no connector matches, including a part with no connectors.
            return false;
        }
    }
}
