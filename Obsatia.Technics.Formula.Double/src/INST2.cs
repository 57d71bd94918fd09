/*
 * Returns the sum of SL2 and KLS2, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST2 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL2")) result += (double)arguments["SL2"];
            if (arguments.Contains("KLS2")) result += (double)arguments["KLS2"];
            return result;
        }
    }
}
