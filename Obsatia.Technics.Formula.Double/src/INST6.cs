/*
 * Returns the sum of SL6 and KLS6, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST6 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL6")) result += (double)arguments["SL6"];
            if (arguments.Contains("KLS6")) result += (double)arguments["KLS6"];
            return result;
        }
    }
}
