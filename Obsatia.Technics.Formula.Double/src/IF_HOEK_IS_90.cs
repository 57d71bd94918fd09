/*
 * Returns 1 when HK is exactly 90, and also when HK is absent because the default is 90.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_HOEK_IS_90 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 90, result = 0;

            if (arguments.Contains("HK")) holds = (double)arguments["HK"];
            if (holds.Equals(90)) result = 1;
            
            return result;
        }
    }
}
