/*
 * The no-reducer variant: its length and asymmetry are 0, and it fits only when both dimensions
 * are equal under ==.
 */
using Obsatia.Technics.CompositeSolution.Solutions.CompositeSolutions;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solutions.ReducerSolutions
{
    public class NoReducerSolution : ReducerSolution
    {
        #region Read-only properties

        public override double Length() { return 0.0; }

        public override bool CheckReducer(
            ShapeDimension fromDimension,
            ShapeDimension toDimension)
        {
            return fromDimension == toDimension;
        }

        #endregion
 
        public override ReducerSolution CloneValues()
        {
            return new NoReducerSolution();
        }

        public NoReducerSolution()
        {
        }

        public override double Asymmetry()
        {
            return 0.0;
        }
    }
}
