/*
 * Returns three quarters of H plus 5. H 100 gives 80, and an absent H gives 5.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HX075_PLUS_5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H = 0;
            double result = 0;

            if (arguments.Contains("H")) H = (double)arguments["H"];

            result = H * 0.75 + 5;

            return result;
        }
    }
}
