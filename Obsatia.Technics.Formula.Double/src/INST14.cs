/*
 * Returns the sum of SL14 and KLS14, adding only those present. With neither given the result is
 * 0, and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST14 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL14")) result += (double)arguments["SL14"];
            if (arguments.Contains("KLS14")) result += (double)arguments["KLS14"];
            return result;
        }
    }
}
