/*
 * Returns the sum of SL7 and KLS7, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST7 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL7")) result += (double)arguments["SL7"];
            if (arguments.Contains("KLS7")) result += (double)arguments["KLS7"];
            return result;
        }
    }
}
