/*
 * Returns HBH, or 0.6 times D1 when HBH is zero or absent. Whenever that value falls below half of
 * DOVRL, it is raised to half of DOVRL plus 5.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HBH_OF_DOVRL : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HBH = 0;
            double DOVRL = 0;
            double result = 0;
            
            if (arguments.Contains("HBH")) HBH = (double)arguments["HBH"];
            if (HBH.Equals(0))
            {
                if (arguments.Contains("D1")) HBH = 0.6 * (double)arguments["D1"];
            }

            if (arguments.Contains("DOVRL")) DOVRL = (double)arguments["DOVRL"];
           

            // Example: HBH 40 and DOVRL 100 give 55, while HBH 60 is returned unchanged. HBH
            // exactly equal to half of DOVRL is also kept.
            if (HBH < DOVRL / 2)
            {
                result = DOVRL / 2 + 5;
            }
            else
            {
                result = HBH;
            }
            
            return result;
        }
    }
}
