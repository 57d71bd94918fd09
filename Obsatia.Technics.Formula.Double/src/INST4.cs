/*
 * Returns the sum of SL4 and KLS4, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL4")) result += (double)arguments["SL4"];
            if (arguments.Contains("KLS4")) result += (double)arguments["KLS4"];
            return result;
        }
    }
}
