/*
 * Accepts a part only when every connector has exactly the given dimension and a connection method
 * that Fits the given method. A part with no connectors passes, because the loop never runs.
 */
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class DimensionFitsConnectionMethodSpecification : PartSpecification
    {
        private ShapeDimension m_dimension;
        private ConnectionMethod m_connectionMethod;

        public DimensionFitsConnectionMethodSpecification(ShapeDimension dimension, ConnectionMethod connectionMethod)
        {
            this.m_dimension = dimension;
            this.m_connectionMethod = connectionMethod;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();

            // The null test on ConnectionMethod comes before Fits is called on it. A connector
            // with the wrong dimension, no method, or a method that does not fit rejects the part
            // at once.
            for (int n1 = 0; n1 < connectors.Count; n1++)
            {
                if (connectors[n1].Dimension != this.m_dimension)
                {
                    return false;
                }
                if (connectors[n1].ConnectionMethod == null)
                {
                    return false;
                }
                if (!connectors[n1].ConnectionMethod.Fits(this.m_connectionMethod))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
