/*
 * Returns 1 when SB is zero or absent and SH is present and non-zero. Every other combination
 * gives 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_SB_IS_0_EN_SH_NE_0 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double sb = 0, sh = 0, result = 0;

            if (arguments.Contains("SB")) sb = (double)arguments["SB"];
            if (arguments.Contains("SH")) sh = (double)arguments["SH"];
            if (sb.Equals(0) && !sh.Equals(0)) result = 1;


            return result;
        }
    }

}
