/*
 * Returns 1 when TR is absent or exactly 1. Any other TR value, including 0, gives 0, unlike the
 * sibling TR checks where absence counts as 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_TR_IS_1_OF_NULL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("TR"))
            {
                holds = (double)arguments["TR"];
                if (holds.Equals(1)) result = 1;
            }
            else
            {
                result = 1;
            }
            return result;
        }

    }
}
