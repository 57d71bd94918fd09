/*
 * Accepts a part when at least one connector has a connection method that FitsOnMaterial the given
 * pipe material. Connectors without a method are skipped. A part with no qualifying connector, or
 * with no connectors, is rejected.
 */
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class FitsOnPipeMaterialSpecification : PartSpecification
    {
        private PipeMaterial m_pipeMaterial;
        public FitsOnPipeMaterialSpecification(PipeMaterial pipeMaterial)
        {
            this.m_pipeMaterial = pipeMaterial;
        }
        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();
            foreach (Connector connector in connectors)
            {
                // The null test comes first, so FitsOnMaterial is only called on a method that is
                // present.
                if (connector.ConnectionMethod != null && connector.ConnectionMethod.FitsOnMaterial(m_pipeMaterial))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
