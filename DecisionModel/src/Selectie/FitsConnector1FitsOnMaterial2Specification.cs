/*
 * Accepts a part with one connector that Fits the reference connector and a different connector
 * whose connection method FitsOnMaterial the given pipe material. No dimension is checked on
 * either connector.
 */
using System;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using Obsatia.Technics.Geometry;
namespace DecisionModel.Selectie
{
    public class FitsConnector1FitsOnMaterial2Specification : PartSpecification
    {
        private Connector m_connector1;
        private PipeMaterial m_pipeMaterial2;

        public FitsConnector1FitsOnMaterial2Specification(Connector connector1, PipeMaterial pipeMaterial2)
        {
            this.m_connector1 = connector1;
            this.m_pipeMaterial2 = pipeMaterial2;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            IList<Connector> connectors = part.GetConnectors();

            if (connectors.Count < 2)
            {
                return false;
            }

            // A part with fewer than two connectors fails. Every fitting connector is paired with
            // each other index. Connectors without a method are skipped before FitsOnMaterial is
            // called, and the first qualifying pair returns true.
            for (int n1 = 0; n1 < connectors.Count; n1++)
            {
                if (connectors[n1].Fits(this.m_connector1))
                {
                    for (int n2 = 0; n2 < connectors.Count; n2++)
                    {
                        if (n2 != n1)
                        {
                            if (connectors[n2].ConnectionMethod != null)
                            {
                                if (connectors[n2].ConnectionMethod.FitsOnMaterial(this.m_pipeMaterial2))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
