/*
 * Returns HMBH minus half of HBH, with HMBH defaulting to 100 and HBH to 0. Called with no
 * arguments it gives 100.
 */
namespace Obsatia.Technics.Formula.Double
{
    public class HMBH_MIN_HALF_HBH : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HBH = 0;

            if (arguments.Contains("HBH")) HBH = (double)arguments["HBH"];

            double HMBH = 100;
            if (arguments.Contains("HMBH")) HMBH = (double)arguments["HMBH"];

            return HMBH - HBH / 2;
        }
    }
}
