/*
 * Returns k11 when present, else RD11, else 3. A zero RD11 is also replaced by 3.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class K11 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3;

            if (arguments.Contains("k11"))
            {
                // A k11 of 0 is returned as 0, since only the RD11 fallback substitutes 3.
                result = (double)arguments["k11"];
            }
            else if (arguments.Contains("RD11"))
            {
                result = (double)arguments["RD11"];
                if (result == 0) result = 3;
            }

            return result;
        }
    }
}
