/*
 * Returns H_EF000040 reduced by 150 when it is above 150, and otherwise the value itself. An
 * absent argument gives 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class H_EF000040MIN150 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("H_EF000040"))
            {
                result = (double)arguments["H_EF000040"];
                // Only values strictly above 150 are reduced, so 150 stays 150 while 170 becomes
                // 20.
                if (result > 150)
                {
                    result -= 150;
                }
            }

            return result;
        }
    }
}
