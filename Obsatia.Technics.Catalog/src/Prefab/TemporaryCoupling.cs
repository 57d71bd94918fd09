/*
 * Prepares a coupling part for temporary display. The constructor takes CloneValues() of the part,
 * moves its display module and each connector's display module and visibility into a
 * PrefabTemporary, then gives the part a fixed display module, blanks the connector modules and
 * hides the connectors. SetRelativeTransform builds a matrix from the inverted first transform and
 * the second transform and stores it in the same PrefabTemporary.
 */
using Geometry = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog.Prefab
{
    public class TemporaryCoupling
    {
        private Part m_couplingPart;
        private PrefabTemporary m_prefabData = new PrefabTemporary();

        public TemporaryCoupling(Part coupling)
        {
            m_couplingPart = coupling.CloneValues();
            // SetDisplayModule must run before the part's DisplayModule is overwritten elsewhere,
            // because it saves the current value first.
            SetDisplayModule();
            SetConnectorDisplay();
       }

        public void SetRelativeTransform(double[] firstTransform, double[] secondTransform)
        {
            Geometry.Matrix firstMatrix  = new Geometry.Matrix(firstTransform);
            firstMatrix.Invert();
            Geometry.Matrix secondMatrix = new Geometry.Matrix(secondTransform);
            secondMatrix.PreMultiPly(firstMatrix);
            m_prefabData.SetRelativeTransform(secondMatrix);
        }

        public Part GetTemporaryPart()
        {
            return m_couplingPart;
        }

        public PrefabTemporary GetPrefabData()
        {
            return m_prefabData;
        }

        private void SetDisplayModule()
        {
            m_prefabData.DisplayModule = m_couplingPart.DisplayModule;
            m_couplingPart.DisplayModule = "TemporaryPrefabCoupling";
        }

        private void SetConnectorDisplay()
        {
            m_prefabData.ClearConnectors();
            // The order from GetConnectors sets the index later used by GetConnectorDisplayModule
            // and GetConnectorVisible.
            foreach (Connector current in m_couplingPart.GetConnectors())
            {
                m_prefabData.AddConnector(current.ConnectionMethod.DisplayModule, current.Visible);
                current.ConnectionMethod.DisplayModule = "";
                current.Visible = false;
            }
        }
    }
}
