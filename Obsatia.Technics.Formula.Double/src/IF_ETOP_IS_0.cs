/*
 * Returns 1 only when ETOP is present and exactly 0. The default of 1 makes an absent ETOP give 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_ETOP_IS_0 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 1;
            double result = 0;

            if (arguments.Contains("ETOP")) holds = (double)arguments["ETOP"];
            if (holds.Equals(0)) result = 1;

            return result;
        }
    }
}
