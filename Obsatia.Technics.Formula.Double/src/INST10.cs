/*
 * Returns the sum of SL10 and KLS10, adding only those present. With neither given the result is
 * 0, and one alone gives its value.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class INST10 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("SL10")) result += (double)arguments["SL10"];
            if (arguments.Contains("KLS10")) result += (double)arguments["KLS10"];
            return result;
        }
    }
}
