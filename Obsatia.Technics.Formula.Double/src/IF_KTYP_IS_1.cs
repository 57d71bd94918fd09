/*
 * Returns 1 when KTYP equals exactly 1, and 0 for any other value or when KTYP is absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_KTYP_IS_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("KTYP")) holds = (double)arguments["KTYP"];
            if (holds.Equals(1)) result = 1;
            
            return result;
        }

    }
}
