/*
 * Returns the sum of SL1 and KLS1, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST1 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL1")) result += (double)arguments["SL1"];
            if (arguments.Contains("KLS1")) result += (double)arguments["KLS1"];
            return result;
        }
    }
}
