/*
 * Returns the sum of SL11 and KLS11, adding only those present. With neither given the result is
 * 0, and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST11 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL11")) result += (double)arguments["SL11"];
            if (arguments.Contains("KLS11")) result += (double)arguments["KLS11"];
            return result;
        }
    }
}
