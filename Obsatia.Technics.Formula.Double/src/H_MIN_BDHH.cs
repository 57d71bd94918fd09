/*
 * Returns H minus BDHH, each taken as 0 when absent. H 200 and BDHH 50 give 150.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class H_MIN_BDHH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double H = 0;
            double BDHH = 0;
            double result = 0;

            if (arguments.Contains("H")) H = (double)arguments["H"];
            if (arguments.Contains("BDHH")) BDHH = (double)arguments["BDHH"];

            result = H - BDHH;

            return result;
        }
    }
}
