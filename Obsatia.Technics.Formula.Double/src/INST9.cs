/*
 * Returns the sum of SL9 and KLS9, adding only those present. With neither given the result is 0,
 * and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST9 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL9")) result += (double)arguments["SL9"];
            if (arguments.Contains("KLS9")) result += (double)arguments["KLS9"];
            return result;
        }
    }
}
