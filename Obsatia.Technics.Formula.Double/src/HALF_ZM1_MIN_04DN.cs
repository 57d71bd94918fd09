/*
 * Returns half of ZM1 minus 0.4 times DN1. The subtraction is capped at 70 once DN1 reaches 140.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HALF_ZM1_MIN_04DN : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double ZM1 = 0;
            double DN1 = 0;
            double result = 0;
            
            if (arguments.Contains("ZM1")) ZM1 = (double)arguments["ZM1"];
            if (arguments.Contains("DN1")) DN1 = (double)arguments["DN1"];

            // At DN1 140, 0.4 times 140 is exactly 70, so both branches agree there. DN1 100
            // subtracts 40.
            if (DN1 < 140)
            {
                result = ZM1 / 2 - DN1 * 0.4;
            }
            else
            {
                result = ZM1 / 2 - 70;
            }
            
            return result;
        }
    }
}
