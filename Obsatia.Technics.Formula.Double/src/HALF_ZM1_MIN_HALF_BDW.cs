/*
 * Returns half the difference between ZM1 and BDW, treating an absent argument as 0. ZM1 200 and
 * BDW 60 give 70.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_ZM1_MIN_HALF_BDW : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM1 = 0;
            double BDW = 0;

            if (arguments.Contains("ZM1")) ZM1 = (double)arguments["ZM1"];
            if (arguments.Contains("BDW")) BDW = (double)arguments["BDW"];
            
            return ZM1 / 2 - BDW / 2;
        }
    }
}
