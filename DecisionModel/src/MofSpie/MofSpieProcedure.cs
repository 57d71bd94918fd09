/*
 * Given a port number on each of two parts, looks up both connectors and moves one of them along
 * its own direction so that its InsteekMaat reaches the other's OverschuifMaat. Callers set NR1,
 * PART1, NR2 and PART2, then call Run. Run stores the two connectors in fields, which Applies and
 * AdaptPosition then read. Nothing changes if either connector is missing or neither pairing has
 * nonzero sizes and an extendable ConnectionMethod.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.MofSpie
{
    public class MofSpieProcedure
    {
        public int NR1;
        public Part PART1;
        public int NR2;
        public Part PART2;

        private Connector m_connector1;
        private Connector m_connector2;

        public void Run()
        {
            // A null connector on either side ends the run before any field read by Applies or
            // AdaptPosition is dereferenced.
            m_connector1 = PART1.GetConnector(NR1);
            if (m_connector1 == null)
            {
                return;
            }
            m_connector2 = PART2.GetConnector(NR2);
            if (m_connector2 == null)
            {
                return;
            }
            if (Applies() == false)
            {
                return;
            }
            // Connector1 moves only when it can be extended and its InsteekMaat is shorter than
            // connector2's OverschuifMaat. Otherwise connector2 moves if its InsteekMaat is the
            // shorter one. When neither is shorter, nothing moves.
            if (m_connector1.InsteekMaat != 0d && m_connector1.ConnectionMethod != null &&
                m_connector1.ConnectionMethod.Extendable &&
                m_connector1.InsteekMaat < m_connector2.OverschuifMaat)
            {
                AdaptPosition1();
            }
            else if (m_connector2.InsteekMaat < m_connector1.OverschuifMaat)
            {
                AdaptPosition2();
            }
        }

        /// <summary>
        /// True when one side has a nonzero InsteekMaat and an extendable ConnectionMethod, and the
        /// other side has a nonzero OverschuifMaat; both orientations are tried.
        /// </summary>
        bool Applies()
        {
            if (m_connector1.InsteekMaat != 0d && m_connector2.OverschuifMaat != 0d &&
                m_connector1.ConnectionMethod != null && m_connector1.ConnectionMethod.Extendable)
            {
                return true;
            }
            if (m_connector1.OverschuifMaat != 0d && m_connector2.InsteekMaat != 0d  &&
                m_connector2.ConnectionMethod != null && m_connector2.ConnectionMethod.Extendable)
            {
                return true;
            }
            return false;
        }

        void AdaptPosition1()
        {
            AdaptPosition(m_connector2, m_connector1);
        }

        void AdaptPosition(Connector fixedConnector, Connector movedConnector)
        {
            // Worked example: OverschuifMaat 30 and InsteekMaat 20 give an overshoot of 10, so the
            // moved connector shifts 10 units along its Direction. The base is the array from
            // SetOrGetOldPosition, not the current Position.
            double overshoot = fixedConnector.OverschuifMaat - movedConnector.InsteekMaat;
            double[] oldPosition = movedConnector.SetOrGetOldPosition();
            double[] newPosition = new double[3];
            newPosition[0] = oldPosition[0] + movedConnector.Direction[0] * overshoot;
            newPosition[1] = oldPosition[1] + movedConnector.Direction[1] * overshoot;
            newPosition[2] = oldPosition[2] + movedConnector.Direction[2] * overshoot;
            movedConnector.Position = newPosition;
        }

        void AdaptPosition2()
        {
            AdaptPosition(m_connector1, m_connector2);
        }
    }
}
