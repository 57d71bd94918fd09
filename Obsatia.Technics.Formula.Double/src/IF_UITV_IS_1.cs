/*
 * Returns 1 when UITV equals exactly 1, and 0 for any other value or when UITV is absent.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class IF_UITV_IS_1 : IDoubleFormula
    {
       
        public double Evaluate(ArgumentCollection arguments)
        {
            double holds = 0, result = 0;
            if (arguments.Contains("UITV")) holds = (double)arguments["UITV"];
            if (holds.Equals(1)) result = 1;

            return result;
        }

    }
}
