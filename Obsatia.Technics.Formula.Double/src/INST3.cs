/*
 * Returns the sum of SL3 and KLS3, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST3 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL3")) result += (double)arguments["SL3"];
            if (arguments.Contains("KLS3")) result += (double)arguments["KLS3"];
            return result;
        }
    }
}
