/*
 * Returns H1_EF010708 reduced by 150 when it is above 150, and otherwise the value itself. An
 * absent argument gives 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class H1_EF010708MIN150 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("H1_EF010708"))
            {
                result = (double)arguments["H1_EF010708"];
                // Only values strictly above 150 are reduced, so 150 stays 150 while 200 becomes
                // 50.
                if (result > 150)
                {
                    result -= 150;
                }
            }

            return result;
        }
    }
}
