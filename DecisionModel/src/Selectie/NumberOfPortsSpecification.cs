/*
 * Accepts a part whose connector count from GetConnectors is exactly the given number. A number of
 * zero matches a part with no connectors.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class NumberOfPortsSpecification : PartSpecification
    {
        private int m_number;

        public NumberOfPortsSpecification(int number)
        {
            this.m_number = number;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            return (part.GetConnectors().Count == m_number);
        }
    }
}
