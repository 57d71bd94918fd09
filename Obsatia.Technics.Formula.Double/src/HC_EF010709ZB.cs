/*
 * Returns 1 when HC_EF010709 is present and positive. It returns 0 when the value is absent, zero
 * or negative.
 */
namespace Obsatia.Technics.Formula.Double
{
    internal class HC_EF010709ZB : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0;

            if (arguments.Contains("HC_EF010709"))
            {
                if ((double)arguments["HC_EF010709"]>0) {
                    result = 1;
                }
            }

            return result;
        }
    }
}
