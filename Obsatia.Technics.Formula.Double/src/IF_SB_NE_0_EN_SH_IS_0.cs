/*
 * Returns 1 when SB is present and non-zero while SH is zero or absent. Every other combination
 * gives 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_SB_NE_0_EN_SH_IS_0 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double sb = 0, sh = 0, result = 0;

            if (arguments.Contains("SB")) sb = (double)arguments["SB"];
            if (arguments.Contains("SH")) sh = (double)arguments["SH"];
            if (sh.Equals(0) && !sb.Equals(0)) result = 1;


            return result;
        }
    }

}
