/*
 * Returns 1 when SP_OC equals exactly 1, and 0 for any other value or when SP_OC is absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_SP_OC_IS_1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("SP_OC")) holds = (double)arguments["SP_OC"];
            if (holds.Equals(1)) result = 1;
            
            return result;
        }

    }
}
