/*
 * Returns H minus 15, so an absent H yields -15 and H 100 yields 85.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class H_MIN_15 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H = 0;
            double result = 0;

            if (arguments.Contains("H")) H = (double)arguments["H"];

            result = H - 15;

            return result;
        }
    }
}
