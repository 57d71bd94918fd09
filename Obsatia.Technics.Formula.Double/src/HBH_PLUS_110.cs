/*
 * Returns HBH plus 110, using D1 when HBH is zero or absent. With neither given, the result is
 * 110.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HBH_PLUS_110 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HBH = 0;

            if (arguments.Contains("HBH")) HBH = (double)arguments["HBH"];
            if (HBH.Equals(0))
            {
                if (arguments.Contains("D1")) HBH = (double)arguments["D1"];
            }

            return HBH + 110;
        }
    }
}
