/*
 * Builds a coupling part for a prefab by taking a copy of a given part and applying display
 * settings from PrefabTemporary data to it. The constructor does the copy, then sets the part's
 * display module, then sets each connector's display module and visibility. The result and its
 * transform relative to the prefab are then read back through the getters.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Storage;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog.Prefab
{
	///<summary></summary>
	public class PermanentCoupling
	{
		private Part m_couplingPart;
		private PrefabTemporary m_prefabData;

		/// <summary></summary>
		public PermanentCoupling(Part coupling, PrefabTemporary prefabData)
		{
			// The display settings below are applied to the result of CloneValues, not to the part
			// that was passed in.
			m_couplingPart = coupling.CloneValues();
			m_prefabData = prefabData;
			GetDisplayModule();
			GetConnectorDisplay();
		}

		private void GetDisplayModule()
		{
			m_couplingPart.DisplayModule = m_prefabData.DisplayModule;
		}

		private void GetConnectorDisplay()
		{
			int index = 0;
			// Connectors are matched to prefab data by their position. If the prefab data has
			// fewer entries than the part has connectors, the extra connectors keep their own
			// settings.
			foreach (Connector connector in m_couplingPart.GetConnectors())
			{
				if (index < m_prefabData.ConnectorCount)
				{
					connector.ConnectionMethod.DisplayModule = m_prefabData.GetConnectorDisplayModule(index);
					connector.Visible = m_prefabData.GetConnectorVisible(index);
					index++;
				}
			}
		}

		///<summary></summary>
		public Part GetPermanentPart()
		{
			return m_couplingPart;
		}

		///<summary></summary>
		public Matrix GetRelativeTransform()
		{
			return m_prefabData.GetRelativeTransform();
		}

	}
}
