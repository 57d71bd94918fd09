/*
 * Returns k10 when present, else RD10, else 3. A zero RD10 is also replaced by 3.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class K10 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3;

            if (arguments.Contains("k10"))
            {
                // A k10 of 0 is returned as 0, since only the RD10 fallback substitutes 3.
                result = (double)arguments["k10"];
            }
            else if (arguments.Contains("RD10"))
            {
                result = (double)arguments["RD10"];
                if (result == 0) result = 3;
            }

            return result;
        }
    }
}
