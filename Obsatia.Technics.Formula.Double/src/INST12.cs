/*
 * Returns the sum of SL12 and KLS12, adding only those present. With neither given the result is
 * 0, and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST12 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL12")) result += (double)arguments["SL12"];
            if (arguments.Contains("KLS12")) result += (double)arguments["KLS12"];
            return result;
        }
    }
}
