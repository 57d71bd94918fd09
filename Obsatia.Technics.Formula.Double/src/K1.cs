/*
 * Returns k1 when present, else RD1, else 3. A zero RD1 is also replaced by 3.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class K1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 3;

            if (arguments.Contains("k1"))
            {
                // A k1 of 0 is returned as 0, since only the RD1 fallback substitutes 3.
                result = (double)arguments["k1"];
            }
            else if (arguments.Contains("RD1"))
            {
                result = (double)arguments["RD1"];
                if (result == 0) result = 3;
            }
           
            return result;
        }
    }
}
