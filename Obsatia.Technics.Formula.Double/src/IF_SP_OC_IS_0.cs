/*
 * Returns 1 only when SP_OC is present and exactly 0. The default of 1 makes an absent SP_OC give
 * 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_SP_OC_IS_0 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 1, result = 0;
            if (arguments.Contains("SP_OC")) holds = (double)arguments["SP_OC"];
            if (holds.Equals(0)) result = 1;
            
            return result;
        }

    }
}
