/*
 * Returns the sum of SL8 and KLS8, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST8 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL8")) result += (double)arguments["SL8"];
            if (arguments.Contains("KLS8")) result += (double)arguments["KLS8"];
            return result;
        }
    }
}
