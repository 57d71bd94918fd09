/*
 * Returns 1 when POSMIN equals exactly 2, and 0 for any other value or when POSMIN is absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_POSMIN_IS_2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("POSMIN")) holds = (double)arguments["POSMIN"];
            if (holds.Equals(2)) result = 1;
            return result;
        }

    }
}
