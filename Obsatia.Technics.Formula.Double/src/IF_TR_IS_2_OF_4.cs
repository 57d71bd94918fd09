/*
 * Returns 1 when TR is exactly 2 or exactly 4. Other values, or an absent TR, give 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_TR_IS_2_OF_4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("TR")) holds = (double)arguments["TR"];
            if (holds.Equals(2) || holds.Equals(4)) result = 1;

            return result;
        }

    }
}
