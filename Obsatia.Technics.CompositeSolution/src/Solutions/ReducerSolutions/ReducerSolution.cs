/*
 * Abstract base for a reducer choice, which reports its asymmetry and length, checks whether it
 * joins two dimensions, and copies its values. Each constructor passes its arguments straight to
 * Solution.
 */
using Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solutions.ReducerSolutions
{
    public abstract class ReducerSolution : Solution
    {
        #region Read-only properties

        public abstract double Asymmetry();
        public abstract double Length();

        /// <summary>
        /// True when this variant joins fromDimension to toDimension.
        /// </summary>
        public abstract bool CheckReducer(
            ShapeDimension fromDimension,
            ShapeDimension toDimension);

        #endregion

        /// <summary>
        /// Returns a new instance of the same variant, built from this one's values.
        /// </summary>
        public abstract ReducerSolution CloneValues();

        public ReducerSolution()
        {
        }

        public ReducerSolution(Solution other)
            : base(other)
        {
        }

        public ReducerSolution(
            Part startPart,
            int startPort,
            bool startIsSegment,
            int endPort)
            : base(startPart, startPort, startIsSegment, endPort)
        {
        }

        public ReducerSolution(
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
