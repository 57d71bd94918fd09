/*
 * Returns 0.72 times the difference of HPL and TPL, with absent values as 0. HPL 100 and TPL 50
 * give 36.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HPL_MIN_TPL_X_072 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double HPL = 0;
            double TPL = 0;
            double result = 0;

            if (arguments.Contains("HPL")) HPL = (double)arguments["HPL"];
            if (arguments.Contains("TPL")) TPL = (double)arguments["TPL"];

            result = (HPL - TPL) * 0.72;

            return result;
        }
    }
}
