/*
 * Returns 0 when KTYP is exactly 1, and also when it is absent because the default is 1. Any other
 * value gives 1.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_KTYP_NE_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 1, result = 1;
            if (arguments.Contains("KTYP")) holds = (double)arguments["KTYP"];
            if (holds.Equals(1)) result = 0;
            
            return result;
        }

    }
}
