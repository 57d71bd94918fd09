/*
 * Returns HC_EF010709 less 150 when it is above 150, and otherwise the value itself. An absent
 * argument gives 0.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HC_EF010709MIN150 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("HC_EF010709"))
            {
                result = (double)arguments["HC_EF010709"];
                // 150 itself stays 150, while 180 becomes 30.
                if (result > 150)
                {
                    result -= 150;
                }
            }

            return result;
        }
    }
}
