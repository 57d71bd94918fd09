/*
 * Returns a base height minus 1.2 times LE3. The base is LE2, else HMBH, and it becomes 1.25 times
 * HD when the chosen value is zero or neither is given.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HMBH_MIN_07LE3_MIN_HALF_LE3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;
            double LE3 = 0;
            double HMBH = 0;
            double HBH = 0;

            if (arguments.Contains("HMBH")) HMBH = (double)arguments["HMBH"];
            if (arguments.Contains("HBH")) HBH = (double)arguments["HBH"];

            if (arguments.Contains("LE2"))
            {
                result = (double)arguments["LE2"];
            }
            else if (arguments.Contains("HMBH"))
            {
                result = (double)arguments["HMBH"];
            }

            if (result.Equals(0))
            {
                if (arguments.Contains("HD"))
                {
                    result = (double)arguments["HD"] * 1.25;
                }
            }

            // LE3 is computed from the raw HMBH and HBH arguments, not from the base, so LE2 does
            // not affect it.
            LE3 = FormuleSubroutines.CalLe3(HMBH, HBH);

            // The two terms total 1.2 times LE3, so base 100 and LE3 10 give 100 - 7 - 5 = 88.
            return result - LE3 * 0.7 - LE3 / 2;
        }
    }
}
