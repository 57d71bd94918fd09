/*
 * Maps HKMN to a flag: 1 for zero, −1 for any nonzero value, negative ones included.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HKMN_IS_0 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HKMN = 0;
            double result = 0;

            // An absent HKMN counts as zero.
            if (arguments.Contains("HKMN")) HKMN = (double)arguments["HKMN"];
            // Equals is an exact comparison, so a tiny value such as 0.0001 still gives −1.
            if (HKMN.Equals(0))
            {
                result = 1;
            }
            else result = -1;
            return result;
        }
    }
}
