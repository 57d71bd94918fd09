/*
 * The no-elbow variant: all lengths and the angle are 0, and a clone is a fresh empty instance
 * with nothing copied.
 */
using Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions;

namespace Obsatia.Technics.CompositeSolution.Solutions.ElbowSolutions
{
    public class NoElbowSolution : ElbowSolution
    {
        #region Read-only properties

        public override double InputLength() { return 0.0; }
        public override double OutputLength() { return 0.0; }
        public override double Angle() { return 0.0; }

        #endregion

        public override ElbowSolution CloneValues()
        {
            return new NoElbowSolution();
        }
    }
}
