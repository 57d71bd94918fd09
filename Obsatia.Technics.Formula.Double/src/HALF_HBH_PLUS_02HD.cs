/*
 * Returns half of HBH plus 0.2 times HD. D1 takes the place of an HBH that is absent or zero.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_HBH_PLUS_02HD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HBH = 0;
            double HD = 0;
            
            if (arguments.Contains("HBH")) HBH = (double)arguments["HBH"];
            if (HBH.Equals(0))
            {
                if (arguments.Contains("D1")) HBH = (double)arguments["D1"];
            }

            if (arguments.Contains("HD"))
            {
                HD = (double)arguments["HD"];
            }

            // Example: HBH 100 and HD 50 give 50 + 10 = 60. Missing values count as 0.
            return HBH / 2 + HD * 0.2;
        }
    }
}
