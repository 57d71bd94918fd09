/*
 * Returns the sum of SL5 and KLS5, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST5 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL5")) result += (double)arguments["SL5"];
            if (arguments.Contains("KLS5")) result += (double)arguments["KLS5"];
            return result;
        }
    }
}
