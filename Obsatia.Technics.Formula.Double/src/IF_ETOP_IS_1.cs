/*
 * Returns 1 when ETOP equals exactly 1. It returns 0 for any other value, including when ETOP is
 * absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_ETOP_IS_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0;
            double result = 0;
            
            if (arguments.Contains("ETOP")) holds = (double)arguments["ETOP"];
            if (holds.Equals(1)) result = 1;
            
            return result;
        }
    }
}
