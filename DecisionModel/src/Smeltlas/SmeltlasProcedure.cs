/*
 * Shortens a heat-seal joint between connector NR1 of PART1 and connector NR2 of PART2. Run
 * fetches both connectors and requires both connection methods to be heat-seal. It then takes the
 * shortening from HeatSealShorteningController for the segment side. Each connector whose part is
 * not a segment is moved back along its direction by that amount.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Smeltlas
{
	public class SmeltlasProcedure
	{
		public SmeltlasProcedure()
		{
		}

		#region Fields...

		#region Input...

		public int NR1;
		public Part PART1;
		public bool SEGMENT1;

		public int NR2;
		public Part PART2;
		public bool SEGMENT2;

		#endregion

		private Connector m_connector1;
		private Connector m_connector2;
		/// <summary>
		/// Public so a caller can switch it to Test mode with a fixed shortening.
		/// </summary>
		public HeatSealShorteningController HeatSealShorteningController = new HeatSealShorteningController();
		private double SMELTMAAT;

		#region Result...

		#endregion

		#endregion

		#region Methods...

		public void Run()
		{
			m_connector1 = PART1.GetConnector(NR1);
			if (m_connector1 == null)
				return;
			m_connector2 = PART2.GetConnector(NR2);
			if (m_connector2 == null)
				return;

			if (!Applies())
				return;

			// PART1 takes precedence: when both flags are set, the shortening comes from PART1 and
			// neither connector moves.
			if (SEGMENT1)
				SetSegmentSMELTMAAT(PART1.Material, m_connector1.Dimension);
			else if (SEGMENT2)
				SetSegmentSMELTMAAT(PART2.Material, m_connector2.Dimension);
			else
				SetFittingSMELTMAAT(PART1.Material, m_connector1.Dimension);

			// With a zero shortening there is nothing to move.
			if (SMELTMAAT == 0)
				return;

			if (!SEGMENT1)
				Verplaats1();
           
			if (!SEGMENT2)
				Verplaats2();
		}

		private void SetSegmentSMELTMAAT(Material pipeMaterial, ShapeDimension dimension)
		{
            HeatSealShorteningController.PipeMaterial = pipeMaterial;
            HeatSealShorteningController.Dimension = dimension;
            SMELTMAAT = HeatSealShorteningController.GetHeatSealShortening();
		}

		private void SetFittingSMELTMAAT(Material fittingMaterial, ShapeDimension dimension)
		{
		}
		
		private bool Applies()
		{
			if (m_connector1.ConnectionMethod != null && m_connector1.ConnectionMethod.Heatseal)
				if (m_connector2.ConnectionMethod != null && m_connector2.ConnectionMethod.Heatseal)
					return true;

			return false;
		}

		private void Verplaats1()
		{
			Verplaats(m_connector1);
		}

		private void Verplaats2()
		{
			Verplaats(m_connector2);
		}

		/// <summary>
		/// Subtracts Direction times SMELTMAAT from the position given by SetOrGetOldPosition:
		/// position (100, 0, 0), direction (1, 0, 0) and SMELTMAAT 5 give (95, 0, 0).
		/// </summary>
		private void Verplaats(Connector movedConnector)
		{
			double[] oldPosition = movedConnector.SetOrGetOldPosition();
			double[] newPosition = new double[3];

			newPosition[0] = oldPosition[0] - movedConnector.Direction[0] * SMELTMAAT;
			newPosition[1] = oldPosition[1] - movedConnector.Direction[1] * SMELTMAAT;
			newPosition[2] = oldPosition[2] - movedConnector.Direction[2] * SMELTMAAT;
            
			movedConnector.Position = newPosition;
		}

		#endregion
	}
}
