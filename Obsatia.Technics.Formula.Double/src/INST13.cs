/*
 * Returns the sum of SL13 and KLS13, adding only those present. With neither given the result is
 * 0, and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST13 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL13")) result += (double)arguments["SL13"];
            if (arguments.Contains("KLS13")) result += (double)arguments["KLS13"];
            return result;
        }
    }
}
