/*
 * Returns 1 when EXPTYP equals exactly 1, and 0 for any other value or when EXPTYP is absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_EXPTYP_IS_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("EXPTYP")) holds = (double)arguments["EXPTYP"];
            if (holds.Equals(1)) result = 1;

            return result;
        }
    }
}
