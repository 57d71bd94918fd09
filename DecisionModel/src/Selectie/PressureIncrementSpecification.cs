/*
 * Accepts a part whose pressure increment Sequence is at least the required one. A missing
 * required increment, a missing part increment, or an empty code makes the check pass.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel.Selectie
{
    public class PressureIncrementSpecification : PartSpecification
    {
        private PressureIncrement m_pressureIncrement;

        public PressureIncrementSpecification(PressureIncrement pressureIncrement)
        {
            this.m_pressureIncrement = pressureIncrement;
        }

        public override bool AppliesTo(Obsatia.Technics.Catalog.Part part)
        {
            if (this.m_pressureIncrement == null)
            {
                return true;
            }
            if (this.m_pressureIncrement.Code == "")
            {
                return true;
            }
            if (part.PressureIncrement == null)
            {
                return true;
            }
            if (part.PressureIncrement.Code == null || part.PressureIncrement.Code == "")
            {
                return true;
            }
            // Example: a required Sequence of 3 accepts parts with Sequence 3 or higher and
            // rejects a part with Sequence 2.
            return (part.PressureIncrement.Sequence >= this.m_pressureIncrement.Sequence);
        }
    }
}
