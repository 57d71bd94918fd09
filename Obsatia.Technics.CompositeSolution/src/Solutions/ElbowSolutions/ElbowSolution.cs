/*
 * Abstract base for an elbow choice, which reports its input and output lengths, its angle, and a
 * copy of its values. Each constructor passes its arguments straight to Solution.
 */
using Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solutions.ElbowSolutions
{
    public abstract class ElbowSolution : Solution
    {
        #region Read-only properties

        /// <summary>
        /// Declared as methods rather than properties; each variant computes them from its own
        /// parts.
        /// </summary>
        public abstract double InputLength();
        public abstract double OutputLength();
        public abstract double Angle();

        #endregion

        /// <summary>
        /// Returns a new instance of the same variant, built from this one's values.
        /// </summary>
        public abstract ElbowSolution CloneValues();

        public ElbowSolution()
        {
        }

        public ElbowSolution(Solution other)
            : base(other)
        {
        }

        public ElbowSolution(
            Part startPart,
            int startPort,
            bool startIsSegment,
            int endPort)
            : base(startPart, startPort, startIsSegment, endPort)
        {
        }

        public ElbowSolution(
            int startPort,
            Part startPart,
            int fromStart,
            bool startIsSegment,
            int toEnd,
            Part endPart,
            int endPort,
            bool endIsSegment,
            bool connected)
            : base(startPort, startPart, fromStart, startIsSegment, toEnd, endPart, endPort, endIsSegment, connected)
        {
        }
    }
}
